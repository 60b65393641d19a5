/*
 * Declares a two-axis scale factor held as a Vector2.
 */
namespace MelvoTra.Games.Drawables
{
  public interface IScalable
  {
    Vector2 Scale { get; set; }
  }
}
