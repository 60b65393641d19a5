using System;
using System.Collections.Generic;
using MelvoTra.Games.Physics;

namespace MelvoTra.Games.Drawables
{
    /// <summary>
    /// This is the base sprite. Size and position are stored unscaled and returned multiplied by
    /// Scale, and collision bookkeeping is kept per pair of sprites.
    /// </summary>
    public abstract class SpriteBase : ISprite
    {
        #region ICollidable Members

        /// <summary>
        /// Is raised when this object collides another moving object.
        /// </summary>
        public event EventHandler<CollisionEventArgs> Collision;

        /// <summary>
        /// Is raised when the collision between this object and the other moving object is over.
        /// </summary>
        public event EventHandler<CollisionEventArgs> Seperation;


        /// <summary>
        /// The coefficient of restitution.
        /// </summary>
        public float CoefRestitution { get; set; }

        /// <summary>
        /// Checks if this sprite collides the other sprite.
        /// </summary>
        /// <param name="sprite">The sprite.</param>
        /// <returns>True if collides.</returns>
        public virtual bool CheckForCollision(ISprite sprite)
        {
            // The cheap filters run first: category, visibility of both sprites, then the sprite
            // itself.
            if (!this.CanCollidesWithList.Contains(sprite.CollisionCategory)) return false;
            if (!this.IsVisible) return false;
            if (!sprite.IsVisible) return false;
            if (sprite == this) return false;
            bool isCollisionDetected = false;
            // A pair already in CollisionList is only tested for separation; any other pair is
            // only tested for a new collision. Each event therefore fires once per contact.
            if (this.CollisionList.Contains(sprite))
            {
                // Detection always goes through the other sprite's CollisionManager.
                isCollisionDetected = !sprite.CollisionManager.DetectSeperation(this, sprite);
                if (!isCollisionDetected)
                {
                    // Events are raised and lists updated on both sides so the pair stays
                    // symmetric. The other sprite's own check then finds no stale entry.
                    this.OnSeperation(new CollisionEventArgs(sprite));
                    this.CollisionList.Remove(sprite);
                    sprite.OnSeperation(new CollisionEventArgs(this));
                    sprite.CollisionList.Remove(this);
                }
            }
            else
            {
                isCollisionDetected = sprite.CollisionManager.DetectCollision(this, sprite);
                if (isCollisionDetected)
                {
                    this.OnCollide(new CollisionEventArgs(sprite));
                    this.CollisionList.Add(sprite);
                    sprite.OnCollide(new CollisionEventArgs(this));
                    sprite.CollisionList.Add(this);
                    // Forces are adjusted only when this sprite uses Auto. Under Manual, the
                    // Collision handlers must react themselves.
                    if (this.CollisionManagement == CollisionManagement.Auto)
                        sprite.PhysicsManager.UpdateForcesAfterCollision(this, sprite);
                }
            }
            return isCollisionDetected;
        }
        /// <summary>
        /// The category of the item.
        /// </summary>
        public CollisionCategory CollisionCategory { get; set; }

        /// <summary>
        /// Collides the sprite with a border
        /// </summary>
        /// <param name="border">The border.</param>
        public void CollideWithBorder(CollisionEventArgs.Border border)
        {
            // A border collision raises only this sprite's Collision event and never touches
            // CollisionList.
            this.OnCollide(new CollisionEventArgs(border));
        }

        /// <summary>
        /// A list of objects that can collide with this one based on the major category.
        /// </summary>
        public List<CollisionCategory> CanCollidesWithList { get; private set; }

        /// <summary>
        /// A list of objects that this sprite has collided already.
        /// </summary>
        public List<ICollidable> CollisionList { get; private set; }


        /// <summary>
        /// Called when [collide] -> trigger the Collide event, of the moving object.
        /// </summary>
        /// <param name="args">The <see cref="MelvoTra.Games.Drawables.CollisionEventArgs"/> instance containing the event data.</param>
        public void OnCollide(CollisionEventArgs args)
        {
            if (null != this.Collision)
                this.Collision(this, args);
        }


        /// <summary>
        /// Called when [seperate] -> trigger the Separate event of the moving object.
        /// </summary>
        /// <param name="args">The <see cref="MelvoTra.Games.Drawables.CollisionEventArgs"/> instance containing the event data.</param>
        public void OnSeperation(CollisionEventArgs args)
        {
            if (null != this.Seperation)
                this.Seperation(this, args);
        }


        /// <summary>
        /// The type of collision managemnt
        /// </summary>
        public CollisionManagement CollisionManagement { get; set; }

        /// <summary>
        /// Gets or sets the geometry.
        /// </summary>
        /// <value>The geometry.</value>
        public virtual IGeometry Geometry { get; private set; }


        /// <summary>
        /// Vector from the centre of this sprite's bounding rectangle to the centre of the other's.
        /// </summary>
        public virtual Vector2 GetDistance(ISprite sprite)
        {
            Rectangle own = this.BoundingRect, other = sprite.BoundingRect;
            return new Vector2((other.Left + other.Right - own.Left - own.Right) / 2f, (other.Top + other.Bottom - own.Top - own.Bottom) / 2f);
        }

        #endregion
        #region IPositionable Members

        protected Size _size;
        private PointF _position;

        public abstract void Render(IDisplay display);

        public virtual double Mass { get; set; }
        public virtual bool IsVisible { get; set; }
        public virtual bool IsStatic
        {
            get
            {
                return this._isStatic;
            }
            set
            {
                this._isStatic = value;
            }
        }

        public virtual Vector2 Force { get; set; }

        public virtual bool AffectedByGravity { get; set; }

        public virtual GameTime LastUpdated { get; set; }

        public virtual bool IsTransient { get; set; }

        public virtual Origin Origin { get; set; }

        public virtual Vector2 Scale { get; set; }

        public virtual PointF LastPosition { get; set; }

        public virtual CollisionShapes CollisionShape { get; set; }

        public virtual float Torque { get; set; }

        public virtual float Rotation { get; set; }

        public virtual float AngularVelocity { get; set; }

        public virtual float Rotations { get; set; }

        public virtual List<Location> CollisionDetectionPoints { get; set; }

        public virtual List<CollisionSphere> CollisionSpheres { get; set; }

        public virtual IPhysicsManager PhysicsManager { get; set; }

        public virtual ICollisionManager CollisionManager { get; set; }

        /// <summary>
        /// Sprites start static until this flag is changed.
        /// </summary>
        private bool _isStatic = true;
        /// <summary>
        /// Empty means no override, so BoundingRect uses the scaled Size.
        /// </summary>
        protected Rectangle _boundingRectOverride = Rectangle.Empty;

        /// <summary>
        /// Scale One keeps scaled and unscaled values equal at first. A restitution of 1 and a mass
        /// of 1 are the starting values.
        /// </summary>
        public SpriteBase()
        {
            this.CanCollidesWithList = new List<CollisionCategory>();
            this.CollisionList = new List<ICollidable>();
            this.CoefRestitution = 1f;
            this.CollisionSpheres = new List<CollisionSphere>();
            this.CollisionDetectionPoints = new List<Location>();
            this.IsVisible = true;
            this.CollisionManagement = CollisionManagement.Manual;
            this.CollisionShape = CollisionShapes.Sphere;
            this.Scale = Vector2.One;
            this.Mass = 1;
        }

        public virtual Size Size
        {
            get
            {
                // A 20x10 size with scale (2, 0.5) gives 40x5, truncated to ints.
                return new Size((int)(_size.Width * this.Scale.X), (int)(_size.Height * this.Scale.Y));
            }
            set
            {
                _size = value;
            }
        }
        public virtual Size UnscaledSize
        {
            get
            {
                return _size;
            }
            set
            {
                _size = value;
            }
        }
        public PointF Position
        {
            get
            {
                // The stored value is scaled on read: stored (10,4) with scale (2,2) reads as
                // (20,8). The setter stores the value as given.
                return new PointF(_position.X * this.Scale.X, _position.Y * this.Scale.Y);
            }
            set
            {
                this._position = value;
            }
        }
        public PointF UnscaledPosition
        {
            get
            {
                return _position;
            }
            set
            {
                // Dividing by Scale makes Position read back the given value. A zero scale
                // component gives an infinite or NaN position.
                this._position = new PointF(value.X / this.Scale.X, value.Y / this.Scale.Y);
            }
        }

        /// <summary>
        /// Gets the bounding rect.
        /// </summary>
        /// <value>The bounding rect.</value>
        public virtual Rectangle BoundingRect
        {
            get
            {
                if (this._boundingRectOverride == Rectangle.Empty)
                {
                    if (this.Origin == Origin.Center)
                        return new Rectangle(Position.Point.X - (Size.Width >> 1), Position.Point.Y - (Size.Height >> 1), Size.Width, Size.Height);
                    return new Rectangle(Position.Point.X, Position.Point.Y, Size.Width, Size.Height);
                }
                if (this.Origin == Origin.Center)
                    return new Rectangle(Position.Point.X - (this._boundingRectOverride.Size.Width >> 1), Position.Point.Y - (this._boundingRectOverride.Size.Height >> 1), this._boundingRectOverride.Width, this._boundingRectOverride.Height);
                // Without a centre origin, the override's X and Y are offsets from the sprite
                // position.
                return new Rectangle(Position.Point.X + this._boundingRectOverride.X, Position.Point.Y + this._boundingRectOverride.Y, this._boundingRectOverride.Width, this._boundingRectOverride.Height);
            }
        }

        /// <summary>
        /// Applies the torque.
        /// </summary>
        /// <param name="torque">The torque.</param>
        public virtual void ApplyTorque(float torque)
        {
            // Torque accumulates until something else resets it.
            this.Torque += torque;
        }

        /// <summary>
        /// Gets or sets the velocity.
        /// </summary>
        /// <value>The velocity.</value>
        public Vector2 Velocity
        {
            get
            {
                return this._velocity;
            }
            set
            {
                this._velocity = value;
            }
        }

        private Vector2 _velocity = Vector2.Zero;

        public virtual void BeginUpdate()
        { }

        /// <summary>
        /// Applies the force.
        /// </summary>
        /// <param name="force">The force.</param>
        public virtual void ApplyForce(Vector2 force)
        {
            // Forces add up until the physics step consumes or resets Force.
            this.Force += force;
        }

        /// <summary>
        /// Moves the IPositionable an absolute amount.
        /// </summary>
        /// <param name="moveBy">The amount you want to move the IPositionable.</param>
        public virtual void Move(Vector2 moveBy)
        {
            // The move is added to the unscaled position and stored through Position's setter,
            // which keeps it unscaled.
            this.Position = new PointF(UnscaledPosition.X + moveBy.X, UnscaledPosition.Y + moveBy.Y);
        }

        public virtual void Update(GameTime gameTime)
        {
        }
        #endregion

        #region ISpring Members

        public MelvoTra.Games.Physics.ISpring Spring { get; set; }

        #endregion

        #region IDrawable Members

        public virtual object DrawInformation { get; set; }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// DrawInformation is released only when it implements IDisposable.
        /// </summary>
        public virtual void Dispose()
        {
            var disposable = this.DrawInformation as IDisposable;
            if (null != disposable)
                disposable.Dispose();
        }

        #endregion
    }
}
