#region Directives
using System.Collections.Generic;
using MelvoTra.Games;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.Menus;
#endregion

namespace MelvoTra.Games.StandardMenus
{
	/// <summary>
	/// Factory for menu panels; every menu it creates stays referenced in its list for the
	/// manager's lifetime.
	/// </summary>
	public class MenuManager : IMenuManager
	{
		#region Declarations
		/// <summary>
		/// Only ever appended to; nothing here removes or disposes the menus it holds.
		/// </summary>
		private List<IMenuComponent> _menus;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="MenuManager"/> class.
		/// </summary>
		public MenuManager()
		{						
			_menus = new List<IMenuComponent>();
		}		
		#endregion
				
		#region IMenuManager Members

		/// <summary>
		/// Creates the specified title.
		/// </summary>
		/// <param name="title">The title.</param>
		/// <returns></returns>
		public IMenuComponent Create(string title)
		{
			// The title decides whether a header row is reserved when the menu is laid out.
			IMenuComponent menu = new MenuComponent { Title = title };
			_menus.Add(menu);
			return menu;
		}

		/// <summary>
		/// Creates this instance.
		/// </summary>
		/// <returns></returns>
		public IMenuComponent Create()
		{
			// Leaves the title empty, so the menu is laid out and drawn without a header row.
			IMenuComponent menu = new MenuComponent();
			_menus.Add(menu);
			return menu;
		}

		#endregion
	}	
}
