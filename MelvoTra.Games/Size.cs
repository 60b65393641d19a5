namespace MelvoTra.Games
{
    /// <summary>
    /// Integer width and height; the float constructor truncates toward zero.
    /// </summary>
    public struct Size
    {
        public Size(int width, int height)
            : this()
        {
            Width = width;
            Height = height;
        }

        public Size(float width, float height)
            : this((int)width, (int)height)
        {
        }

        public int Width { get; set; }
        public int Height { get; set; }
    }
}
