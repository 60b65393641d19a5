/*
 * Declares a spring tied to an IBody, with settable parameters, read-only state, and
 * GameTime-driven Update and Release.
 */
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.Physics
{
  public interface ISpring
  {
    double Mass { get; set; }
    double MU { get; set; }
    double K { get; set; }
    double X0 { get; set; }
    double X { get;}
    double Time { get;}
    double Vx { get; }
    void Update(GameTime gameTime);
    void Release(GameTime gameTime);
    IBody Object { get; set; }
  }
}
