using System;
using System.Collections.Generic;
using System.Linq;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.StandardPhysics
{
  /// <summary>
  /// PhysicsManager adds physical properties to the sprites.
  /// All bodies subject to physical behaviour should
  /// add themselves to the PhysicsManager
  /// </summary>
  public class PhysicsManager : IPhysicsManager
  {
    List<ISprite> _spriteList;

    /// <summary>
    /// Default physics constructor
    /// </summary>
    public PhysicsManager()
    {
      _spriteList = new List<ISprite>();
      Gravity = Vector2.Zero;
    }
    /// <summary>
    /// Adds a sprite to the physical scene.
    /// </summary>
    /// <param name="sprite">The sprite to be added.</param>
    public void Add(ISprite sprite)
    {
      _spriteList.Add(sprite);
    }
    /// <summary>
    /// Updates the sprites according to the elapsed time since their last update
    /// </summary>
    /// <param name="gameTime">Game time.</param>
    public void Update(GameTime gameTime)
    {
      // Calling Add or Remove while this loop runs modifies the list being enumerated, and the
      // enumerator throws.
      foreach (var sprite in _spriteList)
      {
        if (!sprite.IsStatic)
        {

          // Milliseconds become seconds, so 16 ms gives 0.016.
          float frameRateFactor = Convert.ToSingle(gameTime.ElapsedGameTime.TotalMilliseconds) / 1000;

          // Apply gravity
          if(sprite.AffectedByGravity) { 
            sprite.Force += Gravity.Clone()*frameRateFactor ;
          }

          // And spring if necessary
          if (sprite.Spring != null)
            sprite.Spring.Update(gameTime);

          // Update new position and store into the sprite
          sprite.LastPosition = sprite.Position;
          // Force is used as a displacement per second from UnscaledPosition.
          sprite.Position = new PointF(sprite.Force.X * frameRateFactor + sprite.UnscaledPosition.X, sprite.Force.Y * frameRateFactor + sprite.UnscaledPosition.Y);
          // If the elapsed time is zero, this divides by zero and the velocity is not finite.
          sprite.Velocity = new Vector2(sprite.Position - sprite.LastPosition) / frameRateFactor;
          sprite.LastUpdated = gameTime.Clone();
        }
      }
    }
    /// <summary>
    /// Removes the specified sprite from the list of physics objects
    /// </summary>
    /// <param name="sprite">The sprite to be removed</param>
    public void Remove(ISprite sprite)
    {
      _spriteList.Remove(sprite);
    }

    Vector2 _gravity;
    /// <summary>
    /// The scene gravity
    /// </summary>
    public Vector2 Gravity 
    { 
      get
      {
        return _gravity;
      }
      set 
      {
        _gravity = value;
      }
    }

    /// <summary>
    /// Applies an Elastic collision between the sprites.
    /// </summary>
    /// <param name="sprite1">Sprite1.</param>
    /// <param name="sprite2">Sprite2.</param>
    public void UpdateForcesAfterCollision(ISprite sprite1, ISprite sprite2)
    {
      // The collision is solved in a frame rotated to the line between the sprites. The component
      // along that line changes, and the perpendicular component is kept unchanged.
      var distance = sprite1.GetDistance(sprite2);
      double thetaX = distance.Direction;
      double thetaY = distance.Direction;
      double sprite1Force = sprite1.Force.X * Math.Cos(thetaX) + sprite1.Force.Y * Math.Sin(thetaX);
      double sprite1ForceP = -sprite1.Force.X * Math.Sin(thetaY) + sprite1.Force.Y * Math.Cos(thetaY);
      double sprite2Force = sprite2.Force.X * Math.Cos(thetaX) + sprite2.Force.Y * Math.Sin(thetaX);
      double sprite2ForceP = -sprite2.Force.X * Math.Sin(thetaY) + sprite2.Force.Y * Math.Cos(thetaY);

      double commonFactor = 1 / (sprite1.Mass + sprite2.Mass);
      float restitution1 = sprite1.CoefRestitution;
      float restitution2 = sprite2.CoefRestitution;

      double mass1 = sprite1.Mass;
      double mass2 = sprite2.Mass;

      // This is the one-dimensional restitution formula along that line. For example, with masses
      // 1 and 1 and restitution 1, commonFactor is 0.5, so sprite1ForceNew = 0·f1 + 2·1·f2·0.5 =
      // f2, and the two sprites swap their normal components.
      double sprite1ForceNew = ((mass1 - restitution1 * mass2) * commonFactor) * sprite1Force + (1 + restitution1) * mass2 * sprite2Force * commonFactor;
      double sprite2ForceNew = (1 + restitution2) * mass1 * sprite1Force * commonFactor + (mass2 - restitution2 * mass1) * sprite2Force * commonFactor;
      // A static sprite does not move, so it counts as an infinite mass: the moving sprite
      // rebounds off it with its own restitution.
      if (sprite2.IsStatic)
        sprite1ForceNew = -restitution1 * sprite1Force + (1 + restitution1) * sprite2Force;
      if (sprite1.IsStatic)
        sprite2ForceNew = (1 + restitution2) * sprite1Force - restitution2 * sprite2Force;

      // Rotate the new normal and the unchanged perpendicular components back into X and Y.
      float force1X = (float)(sprite1ForceNew * Math.Cos(thetaX) - sprite1ForceP * Math.Sin(thetaY));
      float force1Y = (float)(sprite1ForceNew * Math.Sin(thetaX) + sprite1ForceP * Math.Cos(thetaY));
      float force2X = (float)(sprite2ForceNew * Math.Cos(thetaX) - sprite2ForceP * Math.Sin(thetaY));
      float force2Y = (float)(sprite2ForceNew * Math.Sin(thetaX) + sprite2ForceP * Math.Cos(thetaY));

      // A static sprite's force still feeds the other sprite's result, but the static sprite
      // itself is never changed.
      if (!sprite1.IsStatic)
        sprite1.Force = new Vector2(force1X, force1Y);

      if (!sprite2.IsStatic)
        sprite2.Force = new Vector2(force2X, force2Y);
    }
  }
}
