using System;

namespace MelvoTra.Games
{
    /// <summary>
    /// A font by name, size and style; FontInformation holds the platform font object.
    /// </summary>
    public interface ISpriteFont : IDisposable
    {
        object FontInformation { get; set; }
        string Name { get; set; }
        float Size { get; set; }
        bool Bold { get; set; }
    }
}
