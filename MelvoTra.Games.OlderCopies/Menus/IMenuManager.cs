/*
 * Factory for menu components, with or without an initial title.
 */
namespace MelvoTra.Games.Menus
{
  public interface IMenuManager
  {
    IMenuComponent Create();
    IMenuComponent Create(string menuTitle);
  }
}
