/*
 * Line-list shape sprite set up as static scenery, with zero restitution, a line-list bounding box
 * for collisions and a local-space origin; it renders by handing itself to the display.
 */
using MelvoTra.Games.Drawables;
using Microsoft.Xna.Framework;

namespace MelvoTra.Games.ZuneHD.Drawables
{
    public class Linelist : SpriteShapeBase
    {
        public Linelist()
        {
            ShapeType = ShapeType.Linelist; 
            CollisionShape = CollisionShapes.LinelistBoundingBox;
            CoefRestitution = 0;
            IsStatic = true;
            Origin = Origin.LocalSpace;
        }

        public override void Render(IDisplay display)
        {
            display.Render(this);
        }

        // This called when the sprite is disposed..
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
