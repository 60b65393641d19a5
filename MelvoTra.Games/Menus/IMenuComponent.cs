/*
 * Contract for a menu game component: colors and fonts for the title, the items and the selected
 * item, a title and an item list, methods that add items or submenus, show or hide the menu, and
 * move the selection up, down, or to an index or menu id, with MenuSelected raised as an event.
 */
using System;
using System.Collections.Generic;
using MelvoTra.Games.Inputs;

namespace MelvoTra.Games.Menus
{
    public interface IMenuComponent : IGameComponent, IDisposable
    {
        event EventHandler<SelectedMenuEventArgs> MenuSelected;
        Color FrameColor
        {
            get;
            set;
        }

        Color TitleColor
        {
            get;
            set;
        }

        Color BackgroundColor
        {
            get;
            set;
        }

        Color MenuItemColor
        {
            get;
            set;
        }

        Color DisabledMenuItemColor
        {
            get;
            set;
        }

        Color SelectedItemBorderColor
        {
            get;
            set;
        }

        /// <summary>
        /// SelectedItemBorderColor, SelectedItemBackground and SelectedItemColor together style the
        /// currently selected item.
        /// </summary>
        Color SelectedItemBackground
        {
            get;
            set;
        }

        Color SelectedItemColor
        {
            get;
            set;
        }

        ISpriteFont TitleFont
        {
            get;
            set;
        }

        ISpriteFont MenuItemFont
        {
            get;
            set;
        }

        string Title
        {
            get;
            set;
        }

        List<IMenu> MenuItems
        {
            get;
            set;
        }
        //add an item to menu, returns the menu item.
        IMenu AddMenu(string text, int menuId);

        //add a menu to an item, returns the submenu.
        IMenu AddMenu(string text, IMenuComponent menu);

        void Reset();
        /// <summary>
        /// display the selected menu.
        /// </summary>
        void Show();

        /// <summary>
        /// Counterpart to Show.
        /// </summary>
        void Hide();

        void Up();
        void Down();
        /// <summary>
        /// Two ways to select: by position in MenuItems or by the id passed to AddMenu.
        /// </summary>
        void SelectByIndex(int menuIndex);
        void SelectByMenuId(int menuId);
    }
}
