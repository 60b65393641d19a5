/*
 * Keeps a list of sprites, lets each sprite check itself against the others, and keeps moving
 * sprites inside a rectangular area. Update first passes every ordered pair from the list to
 * CheckForCollision. It then bounces and clamps each non-static sprite against the area's edges
 * and calls CollideWithBorder for each edge hit. DetectCollision and DetectSeperation both defer
 * to CollisionUtils.Collided. The area size comes from the constructor, can be changed with
 * Resize, and applies from the next Update.
 */
using System.Collections.Generic;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.StandardCollision;

namespace MelvoTra.Games.StandardCollisions
{
    public class CollisionManager : ICollisionManager
    {
        /// <summary>
        /// Sprites in the order they were added. Update runs foreach over this list, so Add and
        /// Remove must not be called while Update runs, since a List changed during foreach throws.
        /// </summary>
        private List<ISprite> _spriteList;
        private Size _targetSize;
        public CollisionManager(Size targetSize)
        {
            _targetSize = targetSize;
            _spriteList = new List<ISprite>();
        }
        public void Resize(Size bounds)
        {
            _targetSize = bounds;
        }
        private CollisionManager()
        {
        }
        public void Add(ISprite sprite)
        {
            _spriteList.Add(sprite);
        }

        public void Remove(ISprite sprite)
        {
            // Removes only the first matching entry, so a sprite added twice stays in the list
            // once.
            _spriteList.Remove(sprite);
        }

        public bool DetectCollision(ISprite sprite1, ISprite sprite2)
        {
            return CollisionUtils.Collided(sprite1, sprite2);
        }

        public bool DetectSeperation(ISprite sprite1, ISprite sprite2)
        {
            return !CollisionUtils.Collided(sprite1, sprite2);
        }

        public void Update(GameTime gameTime)
        {
            // Every ordered pair is visited, including each sprite with itself, so each pair of
            // distinct sprites is seen twice, once from each side.
            foreach (ISprite sprite1 in _spriteList)
            {
                foreach (ISprite sprite2 in _spriteList)
                {
                    sprite1.CheckForCollision(sprite2);
                }
            }

            foreach (ISprite sprite in _spriteList)
            {
                if (sprite.IsStatic) continue;
                // The border test works on the unscaled top-left corner; for a centre-origin
                // sprite, half the unscaled size is subtracted from its position.
                Location location = sprite.UnscaledPosition.Point;
                if (sprite.Origin == Origin.Center)
                    location = new Location((int)(sprite.UnscaledPosition.X - sprite.UnscaledSize.Width / 2), (int)(sprite.UnscaledPosition.Y - sprite.UnscaledSize.Height / 2));
                PointF newPosition = new PointF(location.X, location.Y);
                bool collided = false;
                
                if (location.X < 0)
                {
                    // The whole force vector is scaled by CoefRestitution after the X part is
                    // reversed, so the Y part shrinks as well.
                    sprite.Force = new Vector2(-sprite.Force.X, sprite.Force.Y) * sprite.CoefRestitution;
                    newPosition = new PointF(0, location.Y);
                    sprite.CollideWithBorder(CollisionEventArgs.Border.Left);
                    collided = true;
                }
                else if (location.X + sprite.UnscaledSize.Width > _targetSize.Width)
                {
                    // For an 800-wide area, a 50-wide sprite at x 780 crosses the right edge and
                    // is clamped to x 750. A force of (3,2) with restitution 0.5 becomes (-1.5,1).
                    sprite.Force = new Vector2(-sprite.Force.X, sprite.Force.Y) * sprite.CoefRestitution;
                    newPosition = new PointF(_targetSize.Width - sprite.UnscaledSize.Width, location.Y);
                    sprite.CollideWithBorder(CollisionEventArgs.Border.Right);
                    collided = true;
                }

                // The vertical check is separate from the horizontal one, so a corner hit bounces
                // on both axes and keeps the X the horizontal branch clamped.
                if (location.Y < 0)
                {
                    sprite.Force = new Vector2(sprite.Force.X, -sprite.Force.Y) * sprite.CoefRestitution;
                    newPosition = new PointF(newPosition.X, 0);
                    sprite.CollideWithBorder(CollisionEventArgs.Border.Top);
                    collided = true;
                }
                else if (location.Y + sprite.UnscaledSize.Height > _targetSize.Height)
                {
                    sprite.Force = new Vector2(sprite.Force.X, -sprite.Force.Y) * sprite.CoefRestitution;
                    newPosition = new PointF(newPosition.X, _targetSize.Height - sprite.UnscaledSize.Height );
                    sprite.CollideWithBorder(CollisionEventArgs.Border.Bottom);
                    collided = true;
                }

                // The clamped top-left is written back only after a hit, shifted back to the
                // centre for centre-origin sprites.
                if (collided)
                {
                    if (sprite.Origin != Origin.Center)
                        sprite.Position = newPosition;
                    else
                        sprite.Position = new PointF(newPosition.X + sprite.UnscaledSize.Width / 2, newPosition.Y + sprite.UnscaledSize.Height / 2);
                }        
            }
        }
    }
}
