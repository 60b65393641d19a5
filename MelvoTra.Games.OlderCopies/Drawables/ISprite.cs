/*
 * Joins drawing and physics into one sprite contract and adds a BeginUpdate call.
 */
namespace MelvoTra.Games.Drawables
{

  public interface ISprite : IDrawable, IBody
  {
    void BeginUpdate();
  }
}
