#region Directives
using System;
using System.Collections.Generic;
using System.Linq;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.Inputs;
using MelvoTra.Games;
using MelvoTra.Games.Menus;
#endregion

namespace MelvoTra.Games.StandardMenus
{
	/// <summary>
	/// A framed, vertically centred list of entries that reacts to arrow keys, Enter and touch, and
	/// raises MenuSelected for leaf entries.
	/// </summary>
	public class MenuComponent : IMenuComponent, IGameComponent, IDisposable
	{
		#region Constants
		/// <summary>
		/// Row height in pixels; update and draw both use it, so hit areas and drawn rows stay
		/// aligned.
		/// </summary>
		const int INT_ROW_HEIGHT	= 36;
		const int INT_SIDE_MARGINS	= 25;
		const int INT_HEADER_HEIGHT	= 25;
		#endregion

		#region Declarations
		private int _selectedMenuIndex;
		private IInputManager _lastState			= null;
		private IInputManager _inputManager;
		#endregion
		
		#region Events	
		public event EventHandler<SelectedMenuEventArgs> MenuSelected;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets a value indicating whether this instance is visible.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is visible; otherwise, <c>false</c>.
		/// </value>
		public bool IsVisible { get; set; }
		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>
		/// The title.
		/// </value>
		public string Title { get; set; }
		/// <summary>
		/// Gets or sets the frame color.
		/// </summary>
		/// <value>
		/// The frame color.
		/// </value>
		public Color FrameColor { get; set; }
		/// <summary>
		/// Gets or sets the color of the title.
		/// </summary>
		/// <value>
		/// The color of the title.
		/// </value>
		public Color TitleColor { get; set; }
		/// <summary>
		/// Gets or sets the color of the background.
		/// </summary>
		/// <value>
		/// The color of the background.
		/// </value>
		public Color BackgroundColor { get; set; }
		/// <summary>
		/// Gets or sets the color of the menu item.
		/// </summary>
		/// <value>
		/// The color of the menu item.
		/// </value>
		public Color MenuItemColor { get; set; }
        /// <summary>
        /// Gets or sets the color of the disabled menu item.
        /// </summary>
        /// <value>
        /// The color of the disabled menu item.
        /// </value>
        public Color DisabledMenuItemColor { get; set; }    
		/// <summary>
		/// Gets or sets the color of the selected item.
		/// </summary>
		/// <value>
		/// The color of the selected item.
		/// </value>
		public Color SelectedItemColor { get; set; }
		/// <summary>
		/// Gets or sets the color of the selected item border.
		/// </summary>
		/// <value>
		/// The color of the selected item border.
		/// </value>
		public Color SelectedItemBorderColor { get; set; }
		/// <summary>
		/// Gets or sets the selected item background.
		/// </summary>
		/// <value>
		/// The selected item background.
		/// </value>
		public Color SelectedItemBackground { get; set; }
		/// <summary>
		/// Gets or sets the title font.
		/// </summary>
		/// <value>
		/// The title font.
		/// </value>
		public ISpriteFont TitleFont { get; set; }
		/// <summary>
		/// Gets or sets the menu item font.
		/// </summary>
		/// <value>
		/// The menu item font.
		/// </value>
		public ISpriteFont MenuItemFont { get; set; }
		/// <summary>
		/// Gets or sets the menu items.
		/// </summary>
		/// <value>
		/// The menu items.
		/// </value>
		public List<IMenu> MenuItems { get; set; }
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="MenuComponent"/> class.
		/// </summary>
		public MenuComponent()
		{
			// The index must stay within MenuItems; Up and Down only wrap correctly when the list
			// is not empty.
			_selectedMenuIndex			= 0;
			//Colors initialization
			TitleColor					= Color.Black;
			MenuItemColor				= Color.Black;
			FrameColor					= Color.Silver;
			BackgroundColor				= Color.LightGray;
			SelectedItemBorderColor		= Color.Silver;
			SelectedItemBackground		= Color.LightBlue;
			SelectedItemColor			= Color.Black;
			Title						= string.Empty;
			MenuItems					= new List<IMenu>();			
		}
		#endregion

		#region IMenu Members
		public IInputManager InputManager 
		{
			get { return _inputManager; }
			set { _inputManager = value; }
		}

		/// <summary>
		/// Resets this menu.
		/// </summary>
		public void Reset()
		{
			_selectedMenuIndex	= 0;
		}

		/// <summary>
		/// Shows this menu.
		/// </summary>
		public void Show()
		{
			IsVisible			= true;
		}

		/// <summary>
		/// Hides this menu.
		/// </summary>
		public void Hide()
		{
			IsVisible			= false;
		}

		/// <summary>
		/// Selects previous menu.
		/// </summary>		
		public void Up()
		{
			// Wraps from the first entry to the last; with an empty list this sets the index to
			// -1.
			if (_selectedMenuIndex == 0)
				_selectedMenuIndex = MenuItems.Count - 1;
			else _selectedMenuIndex--;			
		}

		/// <summary>
		/// Selects next menu.
		/// </summary>
		public void Down()
		{
			// Wraps from the last entry back to the first.
			if (_selectedMenuIndex == MenuItems.Count - 1)
				_selectedMenuIndex = 0;
			else _selectedMenuIndex++;						
		}

		/// <summary>
		/// An entry with a submenu hides this panel and opens the submenu from its first entry; any
		/// other entry moves the highlight to itself and raises MenuSelected.
		/// </summary>
		private void Select(IMenu menu)
		{
			// A disabled or hidden entry cannot be chosen.
			if (!menu.Enabled || !menu.Visible)
				return;
			if (menu.MenuComponent != null)
			{
				// Hiding first means this menu stops reading input, so the same key press is not
				// handled by both panels.
				Hide();
				menu.MenuComponent.Reset();
				menu.MenuComponent.Show();
			}
			else
			{
				//Performs the selection of the current menu.
				_selectedMenuIndex = menu.MenuIndex;													
				if(MenuSelected != null)
					MenuSelected(this, new SelectedMenuEventArgs(menu));				
			}
		}

		/// <summary>
		/// Selects the current menu.
		/// </summary>
		public void Select()
		{					
			// Throws if the list is empty, because the index would then be out of range.
			Select(MenuItems[_selectedMenuIndex]);
		}

		public void SelectByIndex(int menuIndex)
		{
			// Expects a position in MenuItems; an index out of range throws.
			Select(MenuItems[menuIndex]);
		}
		public void SelectByMenuId(int menuId)
		{
			// An id that matches no entry is ignored without an error. If several entries share an
			// id, the first one wins.
			IMenu menu = MenuItems.FirstOrDefault(item => item.MenuId == menuId);
			if (menu != null)
				Select(menu);
		}
		#endregion

		#region IGameComponent Members

		/// <summary>
		/// Gets or sets the engine.
		/// </summary>
		/// <value>
		/// The engine.
		/// </value>
		public IGameEngine Engine { get; set; }

		/// <summary>
		/// Gets or sets the draw order.
		/// </summary>
		/// <value>
		/// The draw order.
		/// </value>
		public int DrawOrder { get; set; }

		/// <summary>
		/// Gets or sets the display.
		/// </summary>
		/// <value>
		/// The display.
		/// </value>
		public IDisplay Display { get; set; }		

		/// <summary>
		/// Adds the menu.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="menuId">The menu id.</param>
		/// <returns></returns>
		public IMenu AddMenu(string text, int menuId)
		{
			Menu menu			= new Menu
			                  	{
			                  		Text		= text,
			                  		MenuId		= menuId,
			                  		MenuIndex	= this.MenuItems.Count
			                  	};
			this.MenuItems.Add(menu);
			return menu;
		}

		/// <summary>
		/// Adds the menu.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="menuComponent">The menu component.</param>
		/// <returns></returns>
		public IMenu AddMenu(string text, IMenuComponent menuComponent)
		{
			Menu menu			= new Menu
			                  	{
			                  		Text			= text,
			                  		MenuComponent	= menuComponent,
			                  		MenuIndex		= this.MenuItems.Count
			                  	};
			MenuItems.Add(menu);
			return menu;
		}

		#endregion

		#region IGameComponent Members

		/// <summary>
		/// Loads the content.
		/// </summary>
		/// <param name="content">The content.</param>
		public void LoadContent(IContentManager content)
		{
			// The fonts must be loaded before Draw runs and before Dispose, which dereferences
			// both fonts.
			TitleFont						= content.GetFont("MelvoTraGamesMenuTitle");
			TitleFont.Size					= 12f;
			TitleFont.Bold					= true;
			TitleFont.Name					= "Tahoma";
			MenuItemFont					= content.GetFont("MelvoTraGamesMenuItem");
			MenuItemFont.Size				= 10f;
			MenuItemFont.Name				= "Tahoma";		
		}

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		public virtual void Initialize()
		{         
		}

		/// <summary>
		/// Updates the specified game time.
		/// </summary>
		/// <param name="gameTime">The game time.</param>
		public void Update(GameTime gameTime)
		{
			if (!IsVisible)
        		return;

			// On the first update there is no earlier snapshot, so the current state becomes the
			// baseline and nothing reads as a fresh press.
			if (_lastState == null)
				_lastState = InputManager.GetKeysState();						

			// The 250 passed with the Up and Down checks controls how fast they repeat while a key
			// is held; Enter uses WasPressed instead and fires once per press.
			if (InputManager.IsPressed(_lastState, Keys.Up, 250))
				Up();
			if (InputManager.IsPressed(_lastState, Keys.Down, 250))
				Down();
			if (InputManager.WasPressed(_lastState, Keys.Enter))
				Select();

			// This layout must match Draw. For example, 3 items with a title give 3*36+25 = 133
			// px, so on a 480 px high target the top is at (480-133)/2 = 173.
			int menuHeight	= MenuItems.Count * INT_ROW_HEIGHT;
			// Passed as the rectangle width, so each row spans the width minus two margins, e.g.
			// 800-50 = 750 px.
			int rowWidth		= Display.TargetSize.Width - (INT_SIDE_MARGINS * 2);
			if (Title != string.Empty)
				menuHeight		+= INT_HEADER_HEIGHT;

			Location rowCorner	= new Location(	INT_SIDE_MARGINS, (Display.TargetSize.Height - menuHeight) / 2);
			// Touch rows start below the header, just as the drawn rows do.
			if (Title != string.Empty)
				rowCorner += new Vector2(0, INT_HEADER_HEIGHT);

			foreach (IMenu menu in MenuItems)
			{
				Rectangle rect			= new Rectangle(rowCorner.X, rowCorner.Y, rowWidth, INT_ROW_HEIGHT);
				// The layout is in target coordinates; touches are tested against the rectangle
				// scaled to the real display.
				if (InputManager.WasScreenTouched(_lastState, rect * Display.ScaleFactor))
				{
					this.Select(menu);
					// The snapshot is saved before returning, so a touch held down is not taken
					// for a new one on the next update.
					_lastState			= InputManager.GetKeysState();
					return;
				}
				rowCorner += new Vector2(0, INT_ROW_HEIGHT);							
			}
			// The snapshot is saved last so the next update can tell new presses from keys that
			// are held down.
			_lastState			= InputManager.GetKeysState();			
		}

		/// <summary>
		/// Draws the specified game time.
		/// </summary>
		/// <param name="gameTime">The game time.</param>
		public void Draw(GameTime gameTime)
		{
			if (!IsVisible)
        		return;
			
			int menuHeight	= MenuItems.Count * INT_ROW_HEIGHT;
			int rowWidth		= Display.TargetSize.Width - (INT_SIDE_MARGINS * 2);
			if (Title != string.Empty)
				menuHeight		+= INT_HEADER_HEIGHT;
			
			Location rowCorner	= new Location(	INT_SIDE_MARGINS, (Display.TargetSize.Height - menuHeight) / 2);
			Rectangle rect	= new Rectangle(rowCorner.X, rowCorner.Y, rowWidth, menuHeight);
			// Fills one panel covering the header and all rows, with a 4 px frame.
			Display.FillRectangle(rect, BackgroundColor, FrameColor, 4, Origin.Corner);
																
			if (Title != string.Empty)
			{
				Display.DrawText(new PointF(rowCorner.X + 3, rowCorner.Y + 3), Title, TitleFont, TitleColor);
				rowCorner += new Vector2(0, INT_HEADER_HEIGHT);
			}			
			
			foreach (IMenu menu in MenuItems)
			{
				// Compares MenuIndex, not the loop position, so it relies on MenuIndex matching
				// the position in the list. A hidden entry leaves its row empty.
				if (menu.Visible && _selectedMenuIndex == menu.MenuIndex)
				{					
					// Inset by 1 to 2 px so the highlight sits inside the row; the text is also
					// shifted 2 px further right.
					Rectangle selectedRect	= new	Rectangle(rowCorner.X + 1, rowCorner.Y + 2, rowWidth - 2, INT_ROW_HEIGHT - 2);
					Display.FillRectangle(selectedRect,	SelectedItemBackground, SelectedItemBorderColor, 2, Origin.Corner);
					Display.DrawText(new PointF(rowCorner.X + 10, rowCorner.Y + 2), menu.Text, MenuItemFont, SelectedItemColor);
				}				
				else if (menu.Visible) Display.DrawText(new PointF(rowCorner.X + 8, rowCorner.Y + 2), menu.Text, MenuItemFont, MenuItemColor);
				
				rowCorner += new Vector2(0, INT_ROW_HEIGHT);							
			}									
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{			
            // Throws if LoadContent was never called, because the fonts are still null.
            MenuItemFont.Dispose();            
			TitleFont.Dispose();
		}
		#endregion
	}
}
