/*
 * Contract for a collision manager that tracks sprites through Add and Remove, is resized to
 * screen bounds, and checks pairs of sprites for collision or seperation.
 */
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games
{
    public interface ICollisionManager
    {

        #region Methods

        void Resize(Size bounds);
        void Add(ISprite sprite);
        void Remove(ISprite sprite);
        void Update(GameTime gameTime);
        bool DetectCollision(ISprite sprite1, ISprite sprite2);
        bool DetectSeperation(ISprite sprite1, ISprite sprite2);


        #endregion



    }
}
