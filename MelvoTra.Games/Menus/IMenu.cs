namespace MelvoTra.Games.Menus
{
    /// <summary>
    /// One entry of a menu; MenuComponent is the submenu it opens, or null for a leaf.
    /// </summary>
    public interface IMenu
    {
        int MenuId { get; set; }
        int MenuIndex { get; set; }
        string Text { get; set; }
        bool Enabled { get; set; }
        bool Visible { get; set; }
        IMenuComponent MenuComponent { get; set; }
    }
}
