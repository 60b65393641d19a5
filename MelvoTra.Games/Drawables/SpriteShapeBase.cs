/*
 * Base for shape sprites that keeps geometry as a Position and Size plus a list of points stored
 * already multiplied by Scale. Rect translates between that Position and a top-left rectangle
 * according to Origin, and its setter writes both Position and Size. AddPoint scales each incoming
 * point and widens the _boundingRectOverride fields when the point lies outside BoundingRect.
 * CalcBoundingRect instead derives _size from the largest stored coordinates divided back by
 * Scale, and SetTexture looks a texture up by name through a content manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelvoTra.Games.Drawables
{
    public abstract class SpriteShapeBase : SpriteBase, ISpriteShape
    {

        # region constructors
        public SpriteShapeBase()
        {
            Points = new List<Location>();
        }
        #endregion

        #region Public Properties
        public virtual ShapeType ShapeType { get; set; }
        
        public virtual Rectangle Rect
        {
            get
            {
                switch (Origin)
                {
                    // With a centred origin Position is the middle, so half the size is taken off;
                    // >> 1 halves rounding down, e.g. Position (100, 50) and size 20x11 give
                    // top-left (90, 45).
                    case Drawables.Origin.Center:
                        return new Rectangle(
                            Position.Point.X - (Size.Width >> 1),
                            Position.Point.Y - (Size.Height >> 1),
                            Size.Width,
                            Size.Height);
                    default:
                        return new Rectangle(
                            Position.Point.X,
                            Position.Point.Y,
                            Size.Width,
                            Size.Height);
                }
            }
            set
            {
                // Reverses the getter: the top-left from value becomes the stored Position using
                // the new size.
                switch (Origin)
                {
                    // Example: left 90, width 20, top 45, height 11 give Position (100, 50),
                    // matching the getter's example.
                    case Drawables.Origin.Center:
                        Position = new PointF(
                            value.Left + (value.Width >> 1),
                            value.Top + (value.Height >> 1));
                        break;
                    default:
                        Position = new PointF(
                            value.Left,
                            value.Top);
                        break;
                }
                Size = new Size(value.Width, value.Height);
            }
        }

        public virtual Color FillColor { get; set; }
        public virtual Color BorderColor { get; set; }
        public virtual int BorderWidth { get; set; }
        public virtual IGeometry Shape { get; set; }
        public virtual List<Location> Points { get; set; }
        public virtual ITexture Texture { get; set; }

        #endregion Public Properties

        #region Public Methods

        public virtual void AddPoint(Location point)
        {
            // Scaling truncates, so Scale (1.5, 1.5) turns (3, 3) into (4, 4).
            Location newPoint = new Location((int)(Scale.X * point.X),
                                         (int)(Scale.Y * point.Y));

            if(newPoint.X < BoundingRect.X)
                _boundingRectOverride.X = newPoint.X;
            if(newPoint.Y < BoundingRect.Y)
                _boundingRectOverride.Y = newPoint.Y;

            // The right and bottom checks compare the coordinate with the width and height
            // themselves, so a point at x = 30 with width 25 sets the override width to 30.
            if(newPoint.X > BoundingRect.Size.Width)           
                _boundingRectOverride.Width = newPoint.X;
            if(newPoint.Y > BoundingRect.Size.Height)
                _boundingRectOverride.Height = newPoint.Y;
            
            Points.Add(newPoint);
        }

        public void CalcBoundingRect()
        {
            // An empty list leaves _size untouched. Only the maxima are used, so extent is
            // measured from zero: a largest X of 60 with Scale.X 2 gives a width of 30.
            if(Points.Count() > 0)
            {
                int x = Points.Max(p => p.X);
                int y = Points.Max(p => p.Y);

                _size = new Size(x / Scale.X, y / Scale.Y);
            }
        }


        
        public void SetTexture(IContentManager contentManager, string name)
        {
            Texture = contentManager.GetTexture(name);
        }



        #endregion Public Methods
    }
}
