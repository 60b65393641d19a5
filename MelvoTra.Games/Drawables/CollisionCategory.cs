namespace MelvoTra.Games.Drawables
{
    /// <summary>
    /// Category a collidable belongs to; CanCollidesWithList names the categories it is tested against.
    /// </summary>
    public enum CollisionCategory
    {
        One = 1, Two, Three,
        Cat1 = One, Cat2 = Two,
        Category1 = One, Category2 = Two
    }
}
