/*
 * Factory creating menu components, with or without a menu title.
 */
using MelvoTra.Games.Inputs;

namespace MelvoTra.Games.Menus
{
    public interface IMenuManager
    {
        IMenuComponent Create();
        IMenuComponent Create(string menuTitle);
    }
}
