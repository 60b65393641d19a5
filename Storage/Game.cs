/*
 * Sets the display and input colors and the content folder, then builds two menus that link to
 * each other and share one selection handler. One main-menu item takes its text from the state
 * manager under "Menu1". Selecting that item rewrites its text with the current time and stores it
 * back under the same key. Each Update checks the soft keys against the key state saved by the
 * previous Update, showing the main menu or exiting.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

using MelvoTra.Games;
using MelvoTra.Games.Menus;
using MelvoTra.Games.Inputs;

namespace Storage
{
    public class Game : IGame
    {
        /// <summary>
        /// These ids are given to AddMenu and matched in _mainMenu_MenuSelected. MNU_EXIT is used
        /// by both menus.
        /// </summary>
        private const int MNU_CLOSE = 100;
        private const int MNU_SET_DATE = 101;
        private const int MNU_EXIT = 999;

        private IMenuComponent _mainMenu;
        /// <summary>
        /// Kept so the handler can change this item's text after it is selected.
        /// </summary>
        private MelvoTra.Games.Menus.IMenu _changeMenu;
        /// <summary>
        /// Key state saved at the end of the previous Update. It has no value before the first
        /// Update finishes.
        /// </summary>
        private IInputManager _prevState;

        public Game(IGameEngine engine)
        {
            this.Engine = engine;
        }

        public void Initialize()
        {
            this.Engine.InputManager.MenuBarBackgroundColor = Color.Black;
            this.Engine.InputManager.SoftMenuFontColor = Color.White;

            this.Engine.Display.BackgroundColor = Color.CornFlowerBlue;

            this.Engine.ContentManager.ContentLocation = "Content";
        }

        public void BeginRun()
        {
        }

        public void LoadContent()
        {
        }

        public void CreateMenus()
        {
            this._mainMenu = this.Engine.MenuManager.Create("Main Menu");
            IMenuComponent otherMenu = this.Engine.MenuManager.Create("Menu Number Two");

            this._mainMenu.BackgroundColor = Color.White;
            this._mainMenu.FrameColor = Color.Silver;
            this._mainMenu.MenuItemColor = Color.LightBlue;
            this._mainMenu.TitleColor = Color.Red;
            this._mainMenu.SelectedItemColor = Color.Navy;
            this._mainMenu.SelectedItemBackground = Color.Silver;
            this._mainMenu.SelectedItemBorderColor = Color.Grey;

            // The two menus link to each other: this item opens otherMenu, and otherMenu has an
            // item back to the main menu.
            this._mainMenu.AddMenu("Other Menu", otherMenu);
            // The text is read under the key "Menu1", the same key the handler stores to, so a
            // label saved earlier is used again.
            this._changeMenu = this._mainMenu.AddMenu(
                this.Engine.StateManager.Get("Menu1", "Change Label"), 
                MNU_SET_DATE);

            this._mainMenu.AddMenu("Close Menu", MNU_CLOSE);
            this._mainMenu.AddMenu("Exit", MNU_EXIT);

            otherMenu.AddMenu("Main Menu", this._mainMenu);
            otherMenu.AddMenu("Exit The App", MNU_EXIT);

            // Both menus share this handler. Items that only open another menu have no matching
            // case, so the switch ignores them.
            this._mainMenu.MenuSelected += new EventHandler<SelectedMenuEventArgs>(_mainMenu_MenuSelected);
            otherMenu.MenuSelected += new EventHandler<SelectedMenuEventArgs>(_mainMenu_MenuSelected);

            this.Engine.RegisterComponent(this._mainMenu);
            this.Engine.RegisterComponent(otherMenu);

            // These are only labels; Update decides what each soft key does.
            this.Engine.InputManager.LeftSoftButton = "Main Menu";
            this.Engine.InputManager.RightSoftButton = "Exit";
        }

        private void _mainMenu_MenuSelected(object sender, SelectedMenuEventArgs e)
        {
            switch (e.SelectedMenu.MenuId)
            {
                case MNU_SET_DATE:
                    {
                        // For example, "Change Me: 3:45:12 PM"; the time format follows the
                        // current culture.
                        string label = string.Format("Change Me: {0}", DateTime.Now.ToLongTimeString());

                        // The label is stored and shown on the item, so the stored value and the
                        // visible text match.
                        this.Engine.StateManager.Store("Menu1", label);
                        this._changeMenu.Text = label;

                        break;
                    }
                case MNU_CLOSE:
                    {
                        this._mainMenu.Hide();
                        this.Engine.Resume();

                        break;
                    }
                case MNU_EXIT:
                    {
                        this.Engine.Exit();

                        break;
                    }
            }
        }

        public void Update(GameTime gameTime)
        {
            // The current keys are compared with _prevState, the snapshot from the previous
            // Update.
            if (this.Engine.InputManager.WasPressed(this._prevState, Keys.SoftLeft))
                this._mainMenu.Show();
            if (this.Engine.InputManager.WasPressed(this._prevState, Keys.SoftRight))
                this.Engine.Exit();

            // The snapshot is taken after both checks, so the next Update compares against this
            // frame's keys.
            this._prevState = this.Engine.InputManager.GetKeysState();
        }

        public void Draw(GameTime gameTime)
        {
        }
        /// <returns>True if we can exit</returns>
        public bool CanExit()
        {
            // Always true, so exit is never blocked.
            return true;
        }
        /// <summary>
        /// Gets or Sets the current game engine
        /// </summary>
        public IGameEngine Engine { get; set; }
    }
}
