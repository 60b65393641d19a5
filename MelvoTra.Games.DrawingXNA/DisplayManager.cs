using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.DrawingXNA.Drawables;

namespace MelvoTra.Games.DrawingXNA
{
    public class DisplayManager : IDisplay, IDisposable
    {
        IGameEngine gameEngine;
        GraphicsDevice graphicsDevice;
        SpriteBatch spriteBatch;
        /// <summary>
        /// Everything to draw in the next Render, in the order it was added; emptied at the end of
        /// every Render.
        /// </summary>
        List<IDrawable> sprites;
        List<IDrawable> tempObjects;


        public DisplayManager(IGameEngine gameEngine, Size targetSize, Size bounds)
        {
            this.gameEngine = gameEngine;
            sprites = new List<IDrawable>();
            tempObjects = new List<IDrawable>();

            // Per-axis ratio of bounds to targetSize: a 480x272 target with 960x544 bounds gives
            // (2, 2). Float division means a zero target dimension yields infinity or NaN rather
            // than an exception.
            ScaleFactor = new Vector2((float)bounds.Width / (float)targetSize.Width, (float)bounds.Height / (float)targetSize.Height);
            TargetSize = targetSize;
            Size = bounds;
        }

        public byte AspectRatio { get;set;}

        public int DPI { get;set;}

        public string Name { get; private set; }

        public Color BackgroundColor { get; set; }

        public Size Size { get; private set; }


        public Size TargetSize { get; private set; }
        public Vector2 ScaleFactor { get; private set; }

        public void Reset()
        {
        }
        public void Add(IDrawable drawable)
        {
            sprites.Add(drawable);
        }
        public ISpriteLine DrawLine(Location start, Location end, Color color, int width)
        {
            SpriteLine sLine = new SpriteLine();
            sLine.Scale = ScaleFactor;
            sLine.Start = start;
            sLine.End = end;
            sLine.LineColor = color;
            sLine.Width = width;
            sLine.IsTransient = true;
            sprites.Add(sLine);
            tempObjects.Add(sLine);
            return sLine;
        }
        /// <summary>
        /// This overload places the text by its top-left corner.
        /// </summary>
        public ISpriteText DrawText(PointF position, string text, ISpriteFont font, Color foreColor)
        {
            return DrawText(position, text, font, foreColor, Origin.TopLeft);
        }
        public ISpriteText DrawText(PointF position, string text, ISpriteFont font, Color foreColor, Origin origin)
        {
            SpriteText sText = new SpriteText();
            sText.Scale = ScaleFactor;
            sText.Position = position;
            sText.Text = text;
            sText.Font = font;
            sText.ForeColor = foreColor;
            sText.Origin = origin;
            sText.IsTransient = true;
            sprites.Add(sText);
            tempObjects.Add(sText);
            return sText;
        }
        /// <summary>
        /// Origin.Default makes MelvoTraTexture.DrawShape subtract half the shape's Size from its
        /// Position when drawing.
        /// </summary>
        public ISpriteShape DrawRectangle(Rectangle rect, Color color, int width)
        {
            return DrawRectangle(rect, color, width, Origin.Default);
        }
        public ISpriteShape DrawRectangle(Rectangle rect, Color color, int width, Origin origin)
        {
            SpriteShape sShape = new SpriteShape();
            sShape.Scale = ScaleFactor;
            sShape.ShapeType = Games.Drawables.ShapeType.Rectangle;
            sShape.Rect = rect;
            sShape.BorderColor = color;
            sShape.BorderWidth = width;
            sShape.Origin = origin;
            sShape.IsTransient = true;
            sprites.Add(sShape);
            tempObjects.Add(sShape);

            return sShape;
        }
        public ISpriteShape FillRectangle(Rectangle rect, Color fillColor, Color borderColor, int width)
        {
            return FillRectangle(rect, fillColor, borderColor, width, Origin.Default);
        }
        public ISpriteShape FillRectangle(Rectangle rect, Color fillColor, Color borderColor, int width, Origin origin)
        {
            SpriteShape sShape = new SpriteShape();
            sShape.Scale = ScaleFactor;
            sShape.ShapeType = Games.Drawables.ShapeType.Rectangle;
            sShape.Rect = rect;
            sShape.FillColor = fillColor;
            sShape.BorderColor = borderColor;
            sShape.BorderWidth = width;
            sShape.Origin = origin;
            sShape.IsTransient = true;
            sprites.Add(sShape);
            tempObjects.Add(sShape);

            return sShape;
        }
        public ISpriteShape DrawCircle(PointF position, int radius, Color borderColor, int width)
        {
            SpriteShape sShape = new SpriteShape();
            sShape.Scale = ScaleFactor;
            sShape.ShapeType = Games.Drawables.ShapeType.Circle;
            // Size is the circle's bounding box, so radius 10 gives 20x20, and
            // CreateEllipseTexture builds a texture of exactly that size.
            sShape.Size = new Size(radius * 2, radius * 2);
            sShape.Position = position;

            sShape.BorderWidth = width;
            sShape.BorderColor = borderColor;

            sShape.IsTransient = true;
            sprites.Add(sShape);
            tempObjects.Add(sShape);

            return sShape;
        }
        public ISpriteShape FillCircle(PointF position, int radius, Color fillColor, Color borderColor, int width)
        {
            SpriteShape sShape = new SpriteShape();
            sShape.Scale = ScaleFactor;
            sShape.ShapeType = Games.Drawables.ShapeType.Circle;
            sShape.Size = new Size(radius * 2, radius * 2);
            sShape.FillColor = fillColor;
            sShape.BorderColor = borderColor;
            sShape.BorderWidth = width;
            sShape.Position = position;
            // With Origin.Default, DrawShape draws at Position minus half of Size, so Position is
            // the circle's center: radius 10 at (50, 50) is drawn from (40, 40).
            sShape.Origin = Origin.Default;
            sShape.IsTransient = true;

            sShape.IsTransient = true;
            sprites.Add(sShape);
            tempObjects.Add(sShape);

            return sShape;
        }

        public void Render(ISpriteImage sprite)
        {

        }

        public void Render(ISpriteText text)
        {

        }

        public void Render(ISpriteShape shape)
        {

        }

        public void Render(ISpriteLine line)
        {

        }

        public void Render()
        {
            // The device is fetched on the first Render rather than in the constructor. The
            // engine's GraphicsManager must be an XNA GraphicsDevice or this throws; the
            // SpriteBatch is then created once and reused every frame.
            if (graphicsDevice == null)
            {
                graphicsDevice = gameEngine.GraphicsManager as GraphicsDevice;
                if(graphicsDevice == null)
                    throw new NullReferenceException("When using the ZuneHD display manager, the GameEngine must expose XNA's Game.GraphicsDevice property as GraphicsManager.");
                spriteBatch = new SpriteBatch(graphicsDevice);
            }

            // Each frame starts from a cleared buffer, so anything not added again since the last
            // Render disappears.
            graphicsDevice.Clear(BackgroundColor.GetXNAColor());
            // Alpha blending lets transparent texture pixels show what was drawn before, and
            // entries later in the list are drawn over earlier ones.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            foreach (IDrawable sprite in sprites)
            {
                // Each entry is tried as text, then as an image, then as a shape. An entry that is
                // hidden or matches none of the three draws nothing.
                ISpriteText text = sprite as ISpriteText;
                if (text != null && text.IsVisible)
                {
                    // Origin.Default centers the string on Position: a string measuring 40x10 at
                    // (100, 50) is drawn from (80, 45). Any other origin uses Position as the
                    // top-left corner.
                    if (sprite.Origin == Origin.Default)
                    {
                        SpriteFont font = text.Font.FontInformation as SpriteFont;
                        Microsoft.Xna.Framework.Vector2 textSize = font.MeasureString(text.Text);
                        spriteBatch.DrawString(font, text.Text, sprite.Position.GetXNAVector2() - textSize / 2, text.ForeColor.GetXNAColor());
                    }
                    else
                        spriteBatch.DrawString(text.Font.FontInformation as SpriteFont, text.Text, sprite.Position.GetXNAVector2(), text.ForeColor.GetXNAColor());
                }
                else
                {
                    ISpriteImage sImage = sprite as ISpriteImage;
                    if (sImage != null && sImage.IsVisible)
                    {
                        // TopLeft uses Position directly, and any other origin centers the image,
                        // so a 32x16 image at (100, 100) is placed at (84, 92).
                        Location location = sprite.Origin == Origin.TopLeft ? new Location(sprite.Position.X, sprite.Position.Y) : new Location(sprite.Position.X - sprite.Size.Width / 2, sprite.Position.Y - sprite.Size.Height / 2);
                        Microsoft.Xna.Framework.Rectangle destinationRect = new Microsoft.Xna.Framework.Rectangle(location.X, location.Y, sImage.Size.Width, sImage.Size.Height);
                        // The white tint leaves the texture's own colors unchanged. ImageIndex
                        // picks the frame from TextureList, and the destination rectangle scales
                        // it to the sprite's Size.
                        spriteBatch.Draw(sImage.TextureList[sImage.ImageIndex].TextureInformation as Texture2D, destinationRect, Microsoft.Xna.Framework.Graphics.Color.White);
                    }
                    else
                    {
                        ISpriteShape shape = sprite as ISpriteShape;
                        // MelvoTraTexture.DrawShape builds and caches each shape's texture the
                        // first time the shape is drawn.
                        if (shape != null && shape.IsVisible)
                            MelvoTraTexture.DrawShape(spriteBatch, shape);
                    }
                }
            }
            spriteBatch.End();
            // Disposal waits until End has submitted the queued draws; both lists are then emptied
            // so the next frame starts with nothing.
            foreach (IDrawable tempDrawing in tempObjects)
                tempDrawing.Dispose();

            sprites.Clear();
            tempObjects.Clear();              
        }

        public void Resize(Size bounds)
        {
        }

        public void Dispose()
        {
            // The batch exists only after Render has run, hence the null check.
            if (spriteBatch != null)
                spriteBatch.Dispose();
        }
    }
}
