/*
 * Declares a menu with colors, fonts, a title and a list of IMenu items, Up and Down for key or
 * button control, selection by index or menu id, and a MenuSelected event. One AddMenu overload
 * takes an IMenuComponent, so a menu item can lead to another menu.
 */
using System;
using System.Collections.Generic;
namespace MelvoTra.Games.Menus
{
  public interface IMenuComponent : IGameComponent, IDisposable
  {
    event EventHandler<SelectedMenuEventArgs> MenuSelected;

    // Menu Related
    Color FrameColor { get; set; }
    Color TitleColor { get; set; }
    Color BackgroundColor { get; set; }
    Color MenuItemColor { get; set; }

    Color DisabledMenuItemColor { get; set; }

    Color SelectedItemBorderColor { get; set; }

    Color SelectedItemBackground { get; set; }
    Color SelectedItemColor { get; set; }

    ISpriteFont TitleFont { get; set; }
    ISpriteFont MenuItemFont { get; set; }

    string Title { get; set; }

    List<IMenu> MenuItems { get; set; }

    IMenu AddMenu(string text, int menuId);
    IMenu AddMenu(string text, IMenuComponent menu);

    void Reset();
    void Show();
    void Hide();
    // Key/Button Controls
    void Up();
    void Down();
    // Play selected menu item

    void SelectByIndex(int menuIndex);

    void SelectByMenuId(int menuId);
  }
}
