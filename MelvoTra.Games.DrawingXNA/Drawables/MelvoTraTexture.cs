/*
 * Turns shapes into XNA textures and draws them through a SpriteBatch. For lines, rectangles,
 * circles and polygons, DrawShape builds a texture once per shape, caches it in the shape's
 * DrawInformation and afterwards only draws the cached texture, positioned by Origin. Rectangles
 * are painted directly into a color array. Circles are traced as concentric midpoint-ellipse rings
 * and then filled row by row by a scan state machine. Lines and polygons are drawn as anti-aliased
 * segments into a MelvoTraBitmap, which fills them and produces the texture; the rectangle and
 * circle color arrays are row-major, index x + y * width, matching Texture2D.SetData.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MelvoTra.Games.Drawables;
using XnaColor = Microsoft.Xna.Framework.Graphics.Color;

namespace MelvoTra.Games.DrawingXNA.Drawables
{
    public class MelvoTraTexture
    {
        /// <summary>
        /// A shape whose DrawInformation is already set is not rebuilt, so changes to its size or
        /// colors after the first draw only show once DrawInformation is set back to null.
        /// </summary>
        public static void DrawShape(SpriteBatch spriteBatch, ISpriteShape shape)
        {
            switch(shape.ShapeType)
            {
                case Games.Drawables.ShapeType.Line:
                    if(shape.DrawInformation == null)
                        shape.DrawInformation = CreateLineListTexture(spriteBatch, shape);
                    break;
                case Games.Drawables.ShapeType.Rectangle:
                    if(shape.DrawInformation == null)
                        shape.DrawInformation = CreateRectangleTexture(spriteBatch, shape);
                    break;
                case Games.Drawables.ShapeType.Circle:
                    if(shape.DrawInformation == null)
                        shape.DrawInformation = CreateEllipseTexture(spriteBatch, shape);
                    break;
                case Games.Drawables.ShapeType.Polygon:
                    if(shape.DrawInformation == null)
                        shape.DrawInformation = CreateLineListTexture(spriteBatch, shape);
                    break;
            }

            // A null or non-texture DrawInformation, as left by a zero-sized rectangle or circle,
            // draws nothing. So does any Origin other than TopLeft and Default.
            Texture2D tempTexture = shape.DrawInformation as Texture2D;
            if(tempTexture != null)
            {
                switch(shape.Origin)
                {
                    case Origin.TopLeft:
                        spriteBatch.Draw(tempTexture, shape.Position.GetXNAVector2(), XnaColor.White);
                        break;
                    case Origin.Default:
                        // Default centers the texture on Position: a 20x20 shape at (50, 50) is
                        // drawn from (40, 40).
                        spriteBatch.Draw(tempTexture, (shape.Position - shape.Size / 2).GetXNAVector2(), XnaColor.White);
                        break;
                }
            }
        }

        private static Texture2D CreateRectangleTexture(SpriteBatch spriteBatch, ISpriteShape shape)
        {
            // XNA cannot create a texture with a zero dimension, so an empty rectangle yields no
            // texture and DrawShape draws nothing for it.
            if (shape.Size.Width == 0 || shape.Size.Height == 0) return null;
            Texture2D returnTexture = new Texture2D(spriteBatch.GraphicsDevice, shape.Size.Width, shape.Size.Height);
            XnaColor[] Colors = new XnaColor[shape.Size.Height * shape.Size.Width];
            // Every pixel starts as FillColor, and the border passes below overwrite the edges.
            for (int i = 0; i < Colors.Length; i++)
                Colors[i] = shape.FillColor.GetXNAColor();
            //render the borders into the Colors array
            for (int x = 0; x < shape.Size.Width; x++)
            {
                // BorderWidth rows are painted from the top edge, and the same number from the
                // bottom row upward. A BorderWidth larger than the height gives an index outside
                // the array.
                for (int i = 0; i < shape.BorderWidth; i++)
                {
                    Colors[x + i * shape.Size.Width] = shape.BorderColor.GetXNAColor();
                    Colors[x + (shape.Size.Height - 1 - i) * shape.Size.Width] = shape.BorderColor.GetXNAColor();
                }
            }
            // Rows 0 and Height-1 are already border, so the side columns only cover the rows
            // between them. For a 5x4 rectangle with BorderWidth 1, this paints columns 0 and 4 of
            // rows 1 and 2, leaving a 3x2 fill.
            for (int y = 1; y < shape.Size.Height - 1; y++)
            {
                for (int i = 0; i < shape.BorderWidth; i++)
                {
                    Colors[0 + i + y * shape.Size.Width] = shape.BorderColor.GetXNAColor();
                    Colors[shape.Size.Width - 1 - i + y * shape.Size.Width] = shape.BorderColor.GetXNAColor();
                }
            }
            returnTexture.SetData(Colors);
            return returnTexture;
        }

        private static void Swap<T>(ref T val1, ref T val2)
        {
            T tempVal = val1;
            val1 = val2;
            val2 = tempVal;
        }

        private static Texture2D CreateLineListTexture(SpriteBatch spriteBatch, ISpriteShape shape)
        {
            // The bitmap matches the shape's Size, so the points are in shape-local pixel
            // coordinates.
            MelvoTraBitmap bitmap = new MelvoTraBitmap(shape.Size);

            // Consecutive points are joined, so N points give N-1 segments, and fewer than two
            // points draw no line.
            for (int i = 1; i < shape.Points.Count; i++)
            {
                RenderLine(bitmap, shape.BorderColor, shape.Points[i - 1], shape.Points[i]);
                
            }

            // Filling is attempted only when there is a fill color or a texture to fill with.
            if (shape.FillColor != Color.Transparent || shape.Texture != null)
                bitmap.FillPolygon(shape);

            return bitmap.GetTexture(spriteBatch.GraphicsDevice);
        }

        public static double FPart(double x)
        {
            // The fractional part, between 0 and 1: FPart(2.3) is 0.3 and FPart(2.7) is 0.7.
            return x - Math.Floor(x);
        }

        /// <summary>
        /// RFPart(2.3) is 0.7, and for a whole number RFPart is 1.
        /// </summary>
        public static double RFPart(double x)
        {
            return 1 - FPart(x);
        }

        /// <summary>
        /// Xiaolin Wu's anti-aliased line. Here x is the major axis, because the public overload
        /// swaps the axes for steep lines and steep swaps them back when plotting. Each column gets
        /// two pixels whose intensities split by where the ideal line falls between them.
        /// </summary>
        private static void RenderLine(IMelvoTraBitmap bitmap, Color color, double x1, double x2, double y1, double y2, double dx, double dy, bool steep)
        {
            // Drawing runs left to right along the major axis. dx and dy were taken before the
            // swap, but swapping both endpoints negates both of them, so grad is unchanged.
            if (x2 < x1)
            {
                Swap(ref x1, ref x2);
                Swap(ref y1, ref y2);
            }
            double grad = dy / dx;

            // Endpoint: snap x to the nearest pixel column and move y along the slope to match.
            // Math.Round rounds halves to even, so 2.5 becomes 2.
            double xend = Math.Round(x1);
            double yend = y1 + grad * (xend - x1);
            // xgap weights the endpoint pixel by how much of it the line covers horizontally: x1 =
            // 3.2 gives RFPart(3.7) = 0.3.
            double xgap = RFPart(x1 + 0.5);
            double xpixel1 = xend;
            double ypixel1 = Math.Floor(yend);
            if (steep)
            {
                // The endpoint is split across the two pixels straddling yend: yend = 2.3 gives
                // row 2 a weight of 0.7 and row 3 a weight of 0.3, each multiplied by xgap.
                bitmap.SetPixel(ypixel1, xpixel1, color, RFPart(yend) * xgap);
                bitmap.SetPixel(ypixel1 + 1, xpixel1, color, FPart(yend) * xgap);
            }
            else
            {
                bitmap.SetPixel(xpixel1, ypixel1, color, RFPart(yend) * xgap);
                bitmap.SetPixel(xpixel1, ypixel1 + 1, color, FPart(yend) * xgap);
            }
            // intery is the exact minor-axis position at the first interior column.
            double intery = yend + grad;

            xend = Math.Round(x2);
            yend = y2 + grad * (xend - x2);
            // At the far end the covered share is FPart instead: x2 = 7.2 gives FPart(7.7) = 0.7.
            xgap = FPart(x2 + 0.5);
            double xpixel2 = xend;
            double ypixel2 = Math.Floor(yend);
            if (steep)
            {
                bitmap.SetPixel(ypixel2, xpixel2, color, RFPart(yend) * xgap);
                bitmap.SetPixel(ypixel2 + 1, xpixel2, color, FPart(yend) * xgap);
            }
            else
            {
                bitmap.SetPixel(xpixel2, ypixel2, color, RFPart(yend) * xgap);
                bitmap.SetPixel(xpixel2, ypixel2 + 1, color, FPart(yend) * xgap);
            }
            // Covers only the columns strictly between the two endpoint columns, with intery
            // advancing by grad per column.
            for (double x = xpixel1 + 1; x < xpixel2; x++)
            {
                if (steep)
                {
                    bitmap.SetPixel(Math.Floor(intery), x, color, RFPart(intery));
                    bitmap.SetPixel(Math.Floor(intery) + 1, x, color, FPart(intery));
                }
                else
                {
                    bitmap.SetPixel(x, Math.Floor(intery), color, RFPart(intery));
                    bitmap.SetPixel(x, Math.Floor(intery) + 1, color, FPart(intery));
                }
                intery += grad;
            }

        }


        public static void RenderLine(IMelvoTraBitmap bitmap, Color color, Location start, Location end)
        {
            double x1 = start.X;
            double x2 = end.X;
            double y1 = start.Y;
            double y2 = end.Y;

            double dx = x2 - x1;
            double dy = y2 - y1;

            // A line is steep when it changes more in y than in x. Then x and y, and dx and dy,
            // are swapped so the private overload steps along the longer axis; (0,0)-(2,5), for
            // example, is walked over y.
            bool steep = Math.Abs(dx) < Math.Abs(dy);
            if (steep) RenderLine(bitmap, color, y1, y2, x1, x2, dy, dx, steep);
            else RenderLine(bitmap, color, x1, x2, y1, y2, dx, dy, steep);
        }

        /// <summary>
        /// States of the per-row fill scan in FillTexture.
        /// </summary>
        enum fillingStates { Outside, OnEdge, Filling, Leaving }

        /// <summary>
        /// Scanline fill: in each row, the pixels between a run of border pixels and the next run
        /// are painted FillColor. For a row B..BB...B, columns 1-2 are filled and 5-7 are not, and
        /// a row with a single border run gets nothing. A pixel counts as border only if it exactly
        /// equals BorderColor.
        /// </summary>
        private static void FillTexture(ISpriteShape shape, XnaColor[] Colors)
        {
            fillingStates state = fillingStates.Outside;
            for (int y = 0; y < shape.Size.Height; y++)
            {
                int fillStart = 0;
                for (int x = 0; x < shape.Size.Width; x++)
                {
                    int thisPixel = x + y * shape.Size.Width;
                    XnaColor thisPixelColor = Colors[thisPixel];

                    switch (state)
                    {
                        case fillingStates.Outside: //looking for an edge
                            if (thisPixelColor == shape.BorderColor.GetXNAColor()) state = fillingStates.OnEdge;
                            break;
                        case fillingStates.OnEdge: //look for non-edge pixel
                            if (thisPixelColor != shape.BorderColor.GetXNAColor())
                            {
                                state = fillingStates.Filling;
                                // fillStart is an index into the whole array, and the span it
                                // starts ends at the closing border pixel in the same row.
                                fillStart = thisPixel;
                            }
                            break;
                        case fillingStates.Filling://look for edge pixel
                            if (thisPixelColor == shape.BorderColor.GetXNAColor())
                            {
                                state = fillingStates.Leaving;
                                for (int px = fillStart; px < thisPixel; px++)
                                    Colors[px] = shape.FillColor.GetXNAColor();
                            }
                            break;
                        case fillingStates.Leaving:
                            if (thisPixelColor != shape.BorderColor.GetXNAColor())
                                state = fillingStates.Outside;
                            break;
                    }
                }
                // Reset so that a span left open at the end of a row does not carry over into the
                // next row.
                state = fillingStates.Outside;
            }
        }

        /// <summary>
        /// Row-major index, the layout SetData reads.
        /// </summary>
        private static int GetColorIndex(int x, int y, int rowWidth)
        {
            return y * rowWidth + x;
        }

        /// <summary>
        /// Midpoint ellipse with radii r1 (horizontal) and r2 (vertical) around (xc,yc) in a texture
        /// rowWidth pixels wide. It plots the four symmetric points each step.
        /// </summary>
        public static void DrawEllipse(XnaColor[] colors, XnaColor borderColor, int xc, int yc, int r1, int r2, int rowWidth)
        {
            // Walks one quadrant from (0, r2) toward (r1, 0) and mirrors each point into the other
            // three. d1 and d2 are integer decision terms that choose the next step.
            int x = 0;
            int y = r2;
            int r1Squared = r1 * r1;
            int r2Squared = r2 * r2;
            int d1 = r1Squared * (1 - 2 * r2) + 2 * r2Squared;
            int d2 = r2Squared - 2 * r1Squared * (2 * r2 - 1);

            // xc ± r1 and yc ± r2 must lie inside the texture, because GetColorIndex does no
            // clamping; an x outside the row lands in a neighbouring row or outside the array.
            colors[GetColorIndex(xc - x, yc - y, rowWidth)] = borderColor;
            colors[GetColorIndex(xc + x, yc + y, rowWidth)] = borderColor;
            colors[GetColorIndex(xc - x, yc + y, rowWidth)] = borderColor;
            colors[GetColorIndex(xc + x, yc - y, rowWidth)] = borderColor;

            do
            {
                // If d1 is negative, step x only; otherwise, if d2 is negative, step diagonally;
                // otherwise step y only.
                if (d1 < 0)
                {
                    d1 += 2 * r2Squared * (2 * x + 3);
                    d2 += 4 * r2Squared * (x + 1);
                    x++;
                }
                else if (d2 < 0)
                {
                    d1 += 2 * r2Squared * (2 * x + 3) - 4 * r1Squared * (y - 1);
                    d2 += 4 * r2Squared * (x + 1) - 2 * r1Squared * (2 * y - 3);
                    x++;
                    y--;
                }
                else
                {
                    d1 -= 4 * r1Squared * (y - 1);
                    d2 -= 2 * r1Squared * (2 * y - 3);
                    y--;
                }

                colors[GetColorIndex(xc - x, yc - y, rowWidth)] = borderColor;
                colors[GetColorIndex(xc + x, yc + y, rowWidth)] = borderColor;
                colors[GetColorIndex(xc - x, yc + y, rowWidth)] = borderColor;
                colors[GetColorIndex(xc + x, yc - y, rowWidth)] = borderColor;

            } while (y > 0);
        }

        public static Texture2D CreateEllipseTexture(SpriteBatch spriteBatch, ISpriteShape shape)
        {
            // XNA cannot create a texture with a zero dimension, as for rectangles.
            if (shape.Size.Width == 0 || shape.Size.Height == 0) return null;
            // One mip level in Color format, matching the XnaColor array later passed to SetData.
            Texture2D tex = new Texture2D(spriteBatch.GraphicsDevice, shape.Size.Width, shape.Size.Height, 1, TextureUsage.None, SurfaceFormat.Color);
            XnaColor[] Colors = new XnaColor[shape.Size.Width * shape.Size.Height];
            // A 20x20 shape gives center (10, 10) and radii 9, so the outer ring spans columns 1
            // to 19 and fits inside the texture.
            int xc = shape.Size.Width / 2;
            int yc = shape.Size.Height / 2;
            int internalWidth = shape.Size.Width / 2 - 1;
            int internalHeight = shape.Size.Height / 2 - 1;

            // Each pass shrinks both radii by one, giving BorderWidth concentric rings moving
            // inward. Pixels outside the rings keep XnaColor's default value.
            for (int i = 0; i < shape.BorderWidth; i++)
                DrawEllipse(Colors, shape.BorderColor.GetXNAColor(), xc, yc, internalWidth - i, internalHeight - i, shape.Size.Width);

            // The scan then fills between the left and right sides of the ring in each row.
            FillTexture(shape, Colors);

            tex.SetData(Colors);
            return tex;
        }
    }
}
