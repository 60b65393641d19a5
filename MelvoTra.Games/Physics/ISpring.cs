/*
 * Spring attached to a body, holding Mass, MU, K and X0 settings plus read-only X, Time and Vx,
 * driven through Update and Release with a game time.
 */
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.Physics
{
    //Hooke's law
    public interface ISpring
    {
        double Mass { get; set; }
        double MU { get; set; }
        double K { get; set; }
        double X0 { get; set; }
        double X { get;  }
        double Time { get; }

        double Vx { get; }

        void Update(GameTime gameTime);

        void Release(GameTime gameTime);
        IBody Object { get; set; }
    }
}
