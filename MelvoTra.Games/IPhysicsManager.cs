using MelvoTra.Games.Drawables;

namespace MelvoTra.Games
{
    /// <summary>
    /// Applies gravity and forces to the sprites it holds on each Update.
    /// </summary>
    public interface IPhysicsManager
    {

        Vector2 Gravity { get; set; }


        #region Methods

        void Add(ISprite sprite);
        void Remove(ISprite sprite);
        void Update(GameTime gameTime);
        /// <summary>
        /// Adjusts the motion of both sprites after they collide.
        /// </summary>
        void UpdateForcesAfterCollision(ISprite sprite1, ISprite sprite2);

        #endregion



    }
}
