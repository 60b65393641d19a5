/*
 * Extension methods that convert the engine's own Color, Vector2, Location, PointF, Rectangle and
 * Vector3 values into their XNA counterparts by copying each component. DisplayManager and
 * MelvoTraTexture call them whenever a value is handed to SpriteBatch or written into a texture
 * array.
 */
using Microsoft.Xna.Framework;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.DrawingXNA
{
    public static class Helpers
    {
        /// <summary>
        /// The components are copied in R, G, B, A order into the XNA Color constructor, which
        /// takes them in the same order.
        /// </summary>
        public static Microsoft.Xna.Framework.Graphics.Color GetXNAColor(this Color color)
        {
            return new Microsoft.Xna.Framework.Graphics.Color(color.R, color.G, color.B, color.A);
        }

        public static Microsoft.Xna.Framework.Vector2 GetXNAVector2(this Vector2 vector)
        {
            return new Microsoft.Xna.Framework.Vector2(vector.X, vector.Y);
        }
        public static Microsoft.Xna.Framework.Vector2 GetXNAVector2(this Location location)
        {
            return new Microsoft.Xna.Framework.Vector2(location.X, location.Y);
        }
        
        public static Microsoft.Xna.Framework.Vector2 GetXNAVector2(this PointF location)
        {
            return new Microsoft.Xna.Framework.Vector2(location.X, location.Y);
        }
        /// <summary>
        /// Position and size are copied unchanged as X, Y, Width and Height.
        /// </summary>
        public static Microsoft.Xna.Framework.Rectangle GetXNARectangle(this Rectangle rect)
        {
            return new Microsoft.Xna.Framework.Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
        }
        public static Microsoft.Xna.Framework.Vector3 GetXNAVector3(this Vector3 vector)
        {
            return new Microsoft.Xna.Framework.Vector3(vector.X, vector.Y, vector.Z);
        }
    }
}
