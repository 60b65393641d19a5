namespace MelvoTra.Games.Drawables
{
    /// <summary>
    /// Scale factors per axis; Size is UnscaledSize multiplied by Scale.
    /// </summary>
    public interface IScalable
    {
        /// <summary>
        /// Scale size modifier.
        /// </summary>
        Vector2 Scale { get; set; }
    }
}
