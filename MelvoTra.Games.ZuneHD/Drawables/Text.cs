/*
 * Text sprite that renders through the display and, on disposal, disposes its font before the base
 * cleanup; the font must implement IDisposable.
 */
using System;
using MelvoTra.Games.Drawables;

namespace MelvoTra.Games.ZuneHD.Drawables
{
    public class Text : SpriteTextBase
    {
        public override void Render(IDisplay display)
        {
            display.Render(this);
        }

        public override void  Dispose()
        {
            if (Font != null)
                ((IDisposable)Font).Dispose();

            base.Dispose();
        }
    }
}
