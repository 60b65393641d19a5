/*
 * Carries the details of a collision, which is either against a screen border or against another
 * body. Each constructor fixes CollisionType to match the property it fills, so a handler can
 * switch on CollisionType before reading CollidedBorder or Sprite.
 */
using System;

namespace MelvoTra.Games.Drawables
{
    public class CollisionEventArgs : EventArgs
    {

        #region Constructors
        /// <summary>
        /// Sprite stays null for a border collision.
        /// </summary>
        public CollisionEventArgs(Border border)
        {
            CollidedBorder = border;
            CollisionType = CollisionTypes.Border;
        }

        public CollisionEventArgs(IBody sprite)
        {
            Sprite = sprite;
            CollisionType = CollisionTypes.Sprite;
            CollidedBorder = Border.None;
        }


        #endregion Constructors

        #region Type Definitions
        public enum CollisionTypes
        {
            Border,
            Sprite,
            /// <summary>
            /// These aliases have no values of their own: Collision, DynamicToDynamic and Start
            /// equal Sprite, and ScreenMinimumHeight equals Border, so comparisons cannot tell them
            /// apart.
            /// </summary>
            Collision = Sprite, DynamicToDynamic = Sprite, ScreenMinimumHeight = Border, Start = Sprite
        }

        public enum Border
        {
            None,
            Top,
            Left,
            Right,
            Bottom
        }

        #endregion Type Definitions

        #region Public Properties

        public CollisionTypes CollisionType { get; private set; }
        public Border CollidedBorder {get; private set;}
        public IBody Sprite { get; private set; }
        #endregion Public Properties

    }
}
