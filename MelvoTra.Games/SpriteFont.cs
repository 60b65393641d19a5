/*
 * Holds a font's name, size and style flags, plus an opaque FontInformation object. Dispose
 * releases that object only when it implements IDisposable.
 */
using System;

namespace MelvoTra.Games
{
    public class SpriteFont : ISpriteFont, IDisposable
    {
        public object FontInformation { get; set; }

        public string Name { get; set; }

        public float Size { get; set; }

        public bool Bold { get; set; }

        public bool Italics { get; set; }

        public bool Underline { get; set; }

        public bool StrikeThrough { get; set; }

        public void Dispose()
        {
            var disposable = this.FontInformation as IDisposable;
            if (null != disposable)
                disposable.Dispose();
        }
	}
}
