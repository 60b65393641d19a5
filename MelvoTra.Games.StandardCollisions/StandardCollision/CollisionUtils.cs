/*
 * Decides whether two sprites overlap, using each sprite's CollisionShape to pick a pairwise test.
 * Collided is the entry point: it rejects pairs whose bounding rectangles miss, then dispatches to
 * a circle, rectangle or line-list test. It swaps the arguments where needed so each test gets its
 * shapes in its own parameter order. Line-list tests walk consecutive shape points shifted by the
 * shape's Position. The rectangle version checks each segment against the four rectangle edges
 * through FindIntersection, and the circle version measures the distance to each line with
 * GetDistancePointToLine.
 */
using System;
using System.Linq;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.StandardCollision
{
    /// <summary>
    /// Holds only static members and no state, so calls do not affect one another.
    /// </summary>
    public class CollisionUtils
    {
        /// <summary>
        /// True when the circle's centre, or any of its CollisionDetectionPoints taken relative to
        /// that centre, lies inside the rectangle's BoundingRect. The first hit returns at once,
        /// and an empty point list leaves only the centre test.
        /// </summary>
        public static bool RectToSphereCollisionDetection(ISprite rect1, ISprite sphere1)
        {
            // Works out the circle's centre. When Origin is Center, Position is the centre;
            // otherwise half the size is added to Position.
            Location offsetLocation = sphere1.Position.Point;
            if (sphere1.Origin != Origin.Center)
            {
                offsetLocation.X += (sphere1.Size.Width / 2);
                offsetLocation.Y += (sphere1.Size.Height / 2);
            }
            if (rect1.BoundingRect.Contains(offsetLocation))
            {
                return true;
            }
            foreach (Location collisionDetectionLocation in sphere1.CollisionDetectionPoints)
            {
                Location location = collisionDetectionLocation.Add(offsetLocation);

                if (rect1.BoundingRect.Contains(location))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool RectToRectCollisionDetection(ISprite rect1, ISprite rect2)
        {
            return rect1.BoundingRect.IntersectsWith(rect2.BoundingRect);
        }

        /// <summary>
        /// Treats lineList as a polyline: each consecutive pair of its Points, shifted by its
        /// Position, is one segment. Throws when lineList is not an ISpriteShape; with fewer than
        /// two points there is no segment and the result is false.
        /// </summary>
        public static bool RectToLineListCollisionDetection(ISprite rect1, ISprite lineList, ref Vector2 intersection)
        {
            ISpriteShape lineListShape = lineList as ISpriteShape;
            if (lineListShape == null)
                throw new Exception("Invalid object type");
            for (int i = 0; i < lineListShape.Points.Count - 1; i++)
            {
                Location p1 = lineListShape.Points[i].Add(lineListShape.Position.Point);
                Location p2 = lineListShape.Points[i + 1].Add(lineListShape.Position.Point);

                // topline
                Location p3 = new Location(rect1.BoundingRect.Left, rect1.BoundingRect.Top);
                Location p4 = new Location(rect1.BoundingRect.Left + rect1.BoundingRect.Width, rect1.BoundingRect.Top);
                // Edges are tried top, right, bottom, left for each segment in turn. The first
                // crossing found is written to intersection and ends the search, so a later edge
                // or segment that also crosses is not reported.
                if (FindIntersection(p1, p2, p3, p4, ref intersection))
                    return true;

                // rightline
                p3 = new Location(rect1.BoundingRect.Left + rect1.BoundingRect.Width, rect1.BoundingRect.Top);
                p4 = new Location(rect1.BoundingRect.Left + rect1.BoundingRect.Width, rect1.BoundingRect.Top + rect1.BoundingRect.Height);
                if (FindIntersection(p1, p2, p3, p4, ref intersection))
                    return true;

                // bottomline
                p3 = new Location(rect1.BoundingRect.Left + rect1.BoundingRect.Width, rect1.BoundingRect.Top + rect1.BoundingRect.Height);
                p4 = new Location(rect1.BoundingRect.Left, rect1.BoundingRect.Top + rect1.BoundingRect.Height);
                if (FindIntersection(p1, p2, p3, p4, ref intersection))
                    return true;

                // leftline
                p3 = new Location(rect1.BoundingRect.Left, rect1.BoundingRect.Top + rect1.BoundingRect.Height);
                p4 = new Location(rect1.BoundingRect.Left, rect1.BoundingRect.Top);
                if (FindIntersection(p1, p2, p3, p4, ref intersection))
                    return true;
            }


            return false;
        }

        public static bool SphereToSphereCollisionDetection(ISprite sphere1, ISprite sphere2)
        {
            // Compares the magnitude of GetDistance with the sum of the halved widths, so Height
            // is ignored and each radius rounds down: widths 10 and 7 give 5 + 3 = 8, and a
            // distance of exactly 8 is not a collision.
            return sphere1.GetDistance(sphere2).Magnitude < (sphere1.Size.Width >> 1) + (sphere2.Size.Width >> 1);
        }

        public static int GetDistancePointToLine(PointF point, Location p1, Location p2)
        {
            // Both vectors start at p1, one to the point and one along the line, all in whole
            // numbers taken from the point's Point.
            int pvx = point.Point.X - p1.X;
            int pvy = point.Point.Y - p1.Y;
            int lvx = p2.X - p1.X;
            int lvy = p2.Y - p1.Y;

            // Perpendicular distance from the point to the infinite line through p1 and p2: the
            // cross product divided by the line's length, in integer arithmetic. For a line from
            // (0,0) to (4,0) and the point (1,3), the result is |0*0 - 4*3| / 4 = 3. If p1 equals
            // p2 there is no line, and the distance is to that point.
            int length = (int)Math.Sqrt(lvx * lvx + lvy * lvy);
            if (length == 0) return (int)Math.Sqrt(pvx * pvx + pvy * pvy);
            return Math.Abs(pvx * lvy - lvx * pvy) / length;
        }

        public static bool SphereToLineListCollisionDetection(ISprite sphere1, ISprite lineList, ref Vector2 intersectionVector)
        {
            ISpriteShape lineListShape = lineList as ISpriteShape;
            if (lineListShape == null)
                throw new Exception("Invalid object type");
            // The radius is half the width, rounded down, and the circle's centre is taken to be
            // its Position as given, with no Origin adjustment.
            int radius = sphere1.Size.Width >> 1;
            for (int i = 0; i < lineListShape.Points.Count - 1; i++)
            {
                // The points are placed in world space by adding the shape's Position, as in the
                // rectangle test; the distance is to the infinite line through each pair of
                // points, not just the segment between them.
                int distance = GetDistancePointToLine(sphere1.Position, lineListShape.Points[i].Add(lineListShape.Position.Point), lineListShape.Points[i + 1].Add(lineListShape.Position.Point));
                // The first line strictly closer than the radius wins; a distance equal to the
                // radius does not count.
                if (radius > distance)
                {
                    // Receives that segment's direction, the second point minus the first, not a
                    // contact point.
                    intersectionVector = new Vector2(lineListShape.Points[i + 1].X - lineListShape.Points[i].X, lineListShape.Points[i + 1].Y - lineListShape.Points[i].Y);
                    return true;
                }
            }
            return false;
        }

        public static bool SphereListToSphereCollisionDetection(ISprite sphereList, ISprite sphere1)
        {
            return false;
        }

        public static bool SphereListToRectCollisionDetection(ISprite sphereList, ISprite rect)
        {
            return false;
        }

        public static bool SphereListToLineListCollisionDetection(ISprite sphereList, ISprite lineList)
        {
            return false;
        }

        public static bool SphereListToSphereListCollisionDetection(ISprite sphereList1, ISprite sphereList2)
        {
            return false;
        }

        public static bool LineListToLineListCollisionDetection(ISprite lineList1, ISprite lineList2)
        {
            return false;
        }

        public static bool Collided(ISprite sprite1, ISprite sprite2)
        {
            // Returns false at once when the bounding rectangles do not intersect, so every shape
            // test below only runs on boxes that overlap.
            if (!sprite1.BoundingRect.IntersectsWith(sprite2.BoundingRect))
                return false;
            // Filled by the line-list tests but local, so the crossing point is dropped and only
            // the bool is returned.
            Vector2 intersection = new Vector2();
            // Mixed pairs are symmetric: whichever order the sprites come in, the rectangle or
            // circle goes where the chosen test expects it. A CollisionShapes value outside these
            // four cases, on either side, falls through to the exception.
            switch (sprite1.CollisionShape)
            {
                case CollisionShapes.Circle:
                    switch (sprite2.CollisionShape)
                    {
                        case CollisionShapes.Circle:
                            return SphereToSphereCollisionDetection(sprite1, sprite2);
                        case CollisionShapes.SphereList:
                            return SphereListToSphereCollisionDetection(sprite2, sprite1);
                        case CollisionShapes.Square:
                            return RectToSphereCollisionDetection(sprite2, sprite1);
                        case CollisionShapes.Lines:
                            return SphereToLineListCollisionDetection(sprite1, sprite2, ref intersection);
                    }
                    break;
                case CollisionShapes.SphereList:
                    switch (sprite2.CollisionShape)
                    {
                        case CollisionShapes.Circle:
                            return SphereListToSphereCollisionDetection(sprite1, sprite2);
                        case CollisionShapes.SphereList:
                            return SphereListToSphereListCollisionDetection(sprite1, sprite2);
                        case CollisionShapes.Square:
                            return SphereListToRectCollisionDetection(sprite1, sprite2);
                        case CollisionShapes.Lines:
                            return SphereListToLineListCollisionDetection(sprite1, sprite2);
                    }
                    break;
                case CollisionShapes.Square:
                    switch (sprite2.CollisionShape)
                    {
                        case CollisionShapes.Circle:
                            return RectToSphereCollisionDetection(sprite1, sprite2);
                        case CollisionShapes.SphereList:
                            return SphereListToRectCollisionDetection(sprite2, sprite1);
                        case CollisionShapes.Square:
                            return RectToRectCollisionDetection(sprite1, sprite2);
                        case CollisionShapes.Lines:
                            return RectToLineListCollisionDetection(sprite1, sprite2, ref intersection);
                    }
                    break;
                case CollisionShapes.Lines:
                    switch (sprite2.CollisionShape)
                    {
                        case CollisionShapes.Circle:
                            return SphereToLineListCollisionDetection(sprite2, sprite1, ref intersection);
                        case CollisionShapes.SphereList:
                            return SphereListToLineListCollisionDetection(sprite2, sprite1);
                        case CollisionShapes.Square:
                            return RectToLineListCollisionDetection(sprite2, sprite1, ref intersection);
                        case CollisionShapes.Lines:
                            return LineListToLineListCollisionDetection(sprite1, sprite2);
                    }
                    break;
            }
            throw new InvalidOperationException("Unknown mapping.");
        }

        /// <summary>
        /// Reports whether segment p1-p2 crosses segment p3-p4 and, if so, stores the crossing
        /// point in intersection; otherwise intersection is left unchanged.
        /// </summary>
        public static bool FindIntersection(Location p1, Location p2, Location p3, Location p4, ref Vector2 intersection)
        {
            // Quick rejection before the line maths: the box around each segment, from its
            // smaller end coordinates to its larger ones.
            Rectangle recA = new Rectangle(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Abs(p2.X - p1.X), Math.Abs(p2.Y - p1.Y));
            Rectangle recB = new Rectangle(Math.Min(p3.X, p4.X), Math.Min(p3.Y, p4.Y), Math.Abs(p4.X - p3.X), Math.Abs(p4.Y - p3.Y));

            if (!recA.IntersectsWith(recB))
                return false;
            
            int xD1, xD2, yD1, yD2, xD3, yD3;
            double dot, deg, len1, len2;
            float segmentA, segmentB, denominator;
            double rA, rB;
            Location pi;

            // The direction of each segment, then the offset from the start of the second segment
            // to the start of the first.
            xD1 = p2.X - p1.X;
            xD2 = p4.X - p3.X;

            yD1 = p2.Y - p1.Y;
            yD2 = p4.Y - p3.Y;

            xD3 = p1.X - p3.X;
            yD3 = p1.Y - p3.Y;

            len1 = Math.Sqrt(xD1 * xD1 + yD1 * yD1);
            len2 = Math.Sqrt(xD2 * xD2 + yD2 * yD2);

            // The cosine of the angle between the two directions. A magnitude of exactly 1 means
            // the segments are parallel, and parallel or collinear segments are reported as not
            // crossing.
            dot = xD1 * xD2 + yD1 * yD2;
            deg = dot / (len1 * len2);
            if (Math.Abs(deg) == 1)
                return false;

            // The denominator is the cross product of the two directions, and segmentA is how far
            // along p1-p2 the two infinite lines meet. For p1 (0,0), p2 (4,0), p3 (2,-2) and p4
            // (2,2): denominator = 4*4 - 0*0 = 16 and segmentA = (0*2 - 4*(-2)) / 16 = 0.5, so the
            // lines meet at (2,0).
            denominator = (yD2 * xD1) - (xD2 * yD1);
            segmentA = ((xD2 * yD3) - (yD2 * xD3)) / denominator;
            segmentB = ((xD1 * yD3) - (yD1 * xD3)) / denominator;

            // The meeting point is rounded to whole coordinates with Convert.ToInt32, which rounds
            // halves to the nearest even number.
            pi = new Location(Convert.ToInt32(p1.X + (segmentA * xD1)), Convert.ToInt32(p1.Y + (segmentA * yD1)));

            xD1 = pi.X - p1.X;
            xD2 = pi.X - p2.X;
            yD1 = pi.Y - p1.Y;
            yD2 = pi.Y - p2.Y;

            // A point lies on a segment when its distances to the two ends add up to the segment's
            // length; off the segment the sum is larger. In the example above, rA = 2 + 2 = 4 =
            // len1 and rB = 2 + 2 = 4 = len2.
            rA = Math.Sqrt(xD1 * xD1 + yD1 * yD1) + Math.Sqrt(xD2 * xD2 + yD2 * yD2);

            xD1 = pi.X - p3.X;
            xD2 = pi.X - p4.X;
            yD1 = pi.Y - p3.Y;
            yD2 = pi.Y - p4.Y;

            rB = Math.Sqrt(xD1 * xD1 + yD1 * yD1) + Math.Sqrt(xD2 * xD2 + yD2 * yD2);

            // A difference above 0.01 on either segment means the lines meet outside that segment,
            // so there is no crossing.
            if ((Math.Abs(len1 - rA) > .01) || (Math.Abs(len2 - rB) > .01))
                return false;

            intersection = new Vector2(pi.X, pi.Y);

            return true;
        }
    }
}
