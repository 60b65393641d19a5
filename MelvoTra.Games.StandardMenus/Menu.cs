#region Directives
using MelvoTra.Games.Menus;
#endregion

namespace MelvoTra.Games.StandardMenus
{
	/// <summary>
	/// One entry in a menu. It is a leaf when MenuComponent is null and opens a submenu otherwise.
	/// </summary>
	public class Menu : IMenu
	{
		#region Properties
		/// <summary>
		/// Gets or sets the menu id.
		/// </summary>
		/// <value>The menu id.</value>
		public int	MenuId			{ get; set; }
		/// <summary>
		/// Gets or sets the index of the menu.
		/// </summary>
		/// <value>The index of the menu.</value>
		public int	MenuIndex		{ get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="StandardMenus.Menu"/> is enabled.
		/// </summary>
		/// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
		public bool Enabled			{ get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="StandardMenus.Menu"/> is visible.
		/// </summary>
		/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
		public bool Visible			{ get; set; }
		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		/// <value>The text.</value>
		public string Text			{ get; set; }
		/// <summary>
		/// Gets or sets the menu component.
		/// </summary>
		/// <value>The menu component.</value>
		public IMenuComponent MenuComponent { get; set; }
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="Menu"/> class.
		/// </summary>
		public Menu()
		{
			Enabled		= true;
			Visible		= true;
			MenuComponent = null;
		}
		#endregion

		#region IMenu Members
		/// <summary>
		/// Renders the specified menu.
		/// </summary>
		/// <param name="display">The display.</param>
		public void Render(IDisplay display)
		{
			
		}
		#endregion
	}
}
