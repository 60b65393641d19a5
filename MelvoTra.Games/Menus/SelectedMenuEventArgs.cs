using System;

namespace MelvoTra.Games.Menus
{
	/// <summary>
	/// This carries the menu that was chosen when a selection event is raised.
	/// </summary>
	public class SelectedMenuEventArgs : EventArgs
	{
        /// <summary>
        /// Gets the selected menu.
        /// </summary>
        /// <value>The selected menu.</value>
        public IMenu SelectedMenu { get; private set; }

		public SelectedMenuEventArgs(IMenu menu) : base()
		{
			this.SelectedMenu = menu;
		}
    }
}
