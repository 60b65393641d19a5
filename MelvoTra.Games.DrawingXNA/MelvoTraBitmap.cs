/*
 * Keeps a CPU-side buffer of XNA colours that is two pixels wider and taller than the requested
 * size, and draws into it. The SetPixel overloads turn a drawing Color and an alpha (a byte or a
 * double) into an XNA colour, and all of them end in the int/XNA overload, which holds the only
 * bounds check. FillPolygon scanline-fills a shape through that same path, using either a flat
 * colour or a tiled texture. GetTexture then copies the finished buffer into a Texture2D of the
 * padded size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelvoTra.Games.Drawables;
using XNA = Microsoft.Xna.Framework.Graphics;
namespace MelvoTra.Games.DrawingXNA
{   
    public class MelvoTraBitmap : IMelvoTraBitmap
    {
        /// <summary>
        /// Row-major pixels, Size.Width per row, indexed by x + y * Size.Width.
        /// </summary>
        XNA.Color[] byteArray;
        public XNA.Color[] ByteArray
        {
            get
            {
                return byteArray;
            }
            private set
            {
                byteArray = value;
            }
        }

        Size _size;

        public MelvoTraBitmap(Size size)
        {
            // Each side grows by 2, so a 10x5 request gives 12x7 and an 84-entry array; Size must
            // be set before the array, whose length is taken from it.
            Size = new Size(size.Width + 2, size.Height + 2);
            ByteArray = new XNA.Color[Size.Width * Size.Height];
        }

        private int GetPixelIndex(int x, int y)
        {
            // Only the flat index is computed, so x == Width on row 0 lands at index Width, the
            // first pixel of row 1.
            return x + y * Size.Width;
        }

        public void SetPixel(int x, int y, XNA.Color color)
        {
            int index = GetPixelIndex(x, y);
            // Out-of-range flat indices are silently dropped; x and y are not checked separately.
            if (index >= 0 && index < ByteArray.Length)
                ByteArray[index] = color;
        }

        public void SetPixel(int x, int y, XNA.Color color, byte alpha)
        {
            // A set here is overwritten by the double overload with (byte)(alpha / 255.0 * 255).
            color.A = alpha;
            SetPixel(x, y, color, (alpha / 255.0));
        }

        public void SetPixel(int x, int y, XNA.Color color, double alpha)
        {
            // The cast truncates, so 0.5 gives 127 and 1.0 gives 255.
            color.A = (byte) (alpha * 255);
            SetPixel(x, y, color);
        }

        public void SetPixel(int x, int y, Color color)
        {
            // Keeps whatever alpha GetXNAColor produces.
            SetPixel(x, y, color.GetXNAColor());
        }

        public void Fill(Color color)
        {
            // Overwrites the whole buffer, including the padding border; the colour is converted
            // again on every pass.
            for (int i = 0; i < ByteArray.Length; i++)
            {
                this.ByteArray[i] = color.GetXNAColor();
            }
        }

        public void SetPixel(int x, int y, Color color, double alpha)
        {
            XNA.Color xnaColor = color.GetXNAColor();

            xnaColor.A = (byte)(alpha * 255);
            SetPixel(x, y, xnaColor);
        }

        public void SetPixel(double x, double y, Color color, double alpha)
        {
            XNA.Color xnaColor = color.GetXNAColor();

            // Alpha maps inversely here: 1.0 gives 383 - 255 = 128, 0.5 gives 255.5 capped to 255,
            // and 0 gives 255.
            xnaColor.A = (byte)System.Math.Min(255, 383 - alpha * 255);
           
            // The casts truncate toward zero, so 2.7 becomes 2 and -0.5 becomes 0.
            SetPixel((int)x, (int)y, xnaColor);
        }

        public void SetPixel(int x, int y, Color color, byte alpha)
        {
            XNA.Color xnaColor = color.GetXNAColor();

            xnaColor.A = alpha;
            SetPixel(x, y, xnaColor);
        }

        public XNA.Texture2D GetTexture(XNA.GraphicsDevice device)
        {
            // The texture uses the padded size, so the array length Width * Height matches SetData
            // exactly.
            XNA.Texture2D toReturn = new XNA.Texture2D(device, this.Size.Width, this.Size.Height);
            toReturn.SetData<XNA.Color>(ByteArray);
            return toReturn;
        }

        public Size Size
        {
            get
            {
                return _size;
            }
            set
            {
                _size = value;
            }
        }

        #region IMelvoTraBitmap Members

        public void FillPolygon(ISpriteShape shape)
        {
            List<Location> points = shape.Points;
            XNA.Texture2D textureXNA = null;
            if (shape.Texture != null)
                textureXNA = (XNA.Texture2D)shape.Texture.TextureInformation;

            //lista cu punctele pt XNA
            List<PointF> pointsListXNA = new List<PointF>();
            foreach (var point in points)
            {
                pointsListXNA.Add(new PointF(point.X, point.Y));
            }
            PointF[] nodesPointsArray = pointsListXNA.ToArray();
            // Each edge crosses a scanline at most once, so k never exceeds the vertex count.
            int[] nodes = new int[nodesPointsArray.Count()]; //cate intersectii intre o linie si laturile poligonului
            int i, j;
            //punctele de intersectie se pun pe aceasta linie
            //la fiecare pasx in nodes[0] si nodes[1] se vor pune min max locul unde imaginea trebuie sa fie cu stroke
            for (int pixelY = 0; pixelY < Size.Height; pixelY++) //pentru y in [0, size.Height]
            {
                int k = 0;
                //se verifica punctele de intersectie de pe acel y
                for (i = 0, j = points.Count - 1; i < points.Count; j = i++) 
                {
                    // The test is half-open (one end strictly above, the other at or below), so
                    // horizontal edges never match and the interpolation never divides by zero.
                    // For the edge (10,10)-(0,0) at y 5: 10 + (5-10)/(0-10)*(0-10) = 5.
                    if (((nodesPointsArray[i].Y < pixelY) && (nodesPointsArray[j].Y >= pixelY)) || ((nodesPointsArray[j].Y < pixelY) && (nodesPointsArray[i].Y >= pixelY)))
                    {
                        //pune punctul de intersectie pe acea linie conform unei conversii
                        nodes[k++] = (int)(nodesPointsArray[i].X + (pixelY - nodesPointsArray[i].Y) / (nodesPointsArray[j].Y - nodesPointsArray[i].Y) * (nodesPointsArray[j].X - nodesPointsArray[i].X));
                    }
                }

                // This is a gnome sort: it steps back after each swap, so [7,3,5] becomes [3,7,5]
                // and then [3,5,7].
                i = 0;
                while (i < k - 1)
                {
                    //sorteaza punctele de intersectie de pe x crescator
                    if (nodes[i] > nodes[i + 1])
                    {
                        int tmp = nodes[i];
                        nodes[i] = nodes[i + 1];
                        nodes[i + 1] = tmp;
                        if (i != 0) i--;
                    }
                    else
                        i++;
                }
                i = 0;

                // Sorted crossings pair up as inside spans [nodes[i], nodes[i+1]).
                while (i < k - 1)
                {
                    // The crossings are sorted, so once a span starts past the right edge, every
                    // later span does too.
                    if (nodes[i] >= Size.Width) break;

                    //daca [x1, x2] e in imaginea cu stroke
                    if (nodes[i + 1] > 0)
                    {
                        //restrange la capetele imaginii cu stroke (cu clipping region)
                        if (nodes[i] < 0) nodes[i] = 0;
                        // The end is exclusive, so clamping it to Width still covers the last
                        // column.
                        if (nodes[i + 1] > Size.Width) nodes[i + 1] = Size.Width;

                        // With a stroke set, the first pixel of each span is skipped: span [2,6)
                        // fills 3..5 instead of 2..5.
                        for (j = nodes[i] + ((shape.StrokeLine == null) ? 0 : 1); j < nodes[i + 1]; j++)
                        {
                            if (textureXNA == null)
                            {
                                //daca nu e setata textura foloseste ff color
                                Color color = shape.FillColor;
                                SetPixel(j, pixelY, color);
                            }
                            else
                            {
                                //verificare sa nu se iasa din textura
                                XNA.Color[] colors = new XNA.Color[1]; //pixelul meu
                                // The texture tiles from the bitmap origin; j and pixelY are
                                // non-negative here, so the modulo stays in range.
                                int textureX = (j) % textureXNA.Width;
                                int textureY = (pixelY) % textureXNA.Height;
                                // One texel is read per pixel through a 1x1 rectangle.
                                textureXNA.GetData<XNA.Color>(0, new Microsoft.Xna.Framework.Rectangle(textureX, textureY, 1, 1), colors, 0, 1);
                                // The texel is written with its own alpha unchanged.
                                SetPixel(j, pixelY, colors[0]);
                            }
                        }
                    }
                    i += 2;
                }
            }
        }

        #endregion
    }
}
