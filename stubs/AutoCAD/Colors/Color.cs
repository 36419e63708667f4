// Stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.Colors): colours by index (ACI), by layer/block or by RGB, and transparency.
using System;

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod
    {
        ByLayer = 192,
        ByBlock = 193,
        ByColor = 194,
        ByAci = 195
    }

    public sealed class Color
    {
        private readonly short index;
        private readonly byte r, g, b;

        private Color(ColorMethod method, short index, byte r, byte g, byte b)
        {
            ColorMethod = method;
            this.index = index;
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public ColorMethod ColorMethod { get; }

        /// <summary>The colour index: 0 ByBlock, 256 ByLayer, 1..255 ACI; for an RGB colour the nearest ACI.</summary>
        public short ColorIndex => index >= 0 ? index : NearestIndex();
        public byte Red => index < 0 ? r : AciToRgb(index).R;
        public byte Green => index < 0 ? g : AciToRgb(index).G;
        public byte Blue => index < 0 ? b : AciToRgb(index).B;

        /// <summary>The given index is kept whatever the method; 0 and 256 mean ByBlock and ByLayer.</summary>
        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            var method = colorIndex == 256 ? ColorMethod.ByLayer : colorIndex == 0 ? ColorMethod.ByBlock : colorMethod == ColorMethod.ByColor ? ColorMethod.ByAci : colorMethod;
            return new Color(method, colorIndex, 0, 0, 0);
        }

        public static Color FromRgb(byte red, byte green, byte blue) => new Color(ColorMethod.ByColor, -1, red, green, blue);
        public static Color FromColor(System.Drawing.Color color) => FromRgb(color.R, color.G, color.B);

        private short NearestIndex()
        {
            short best = 7;
            double bestD = double.MaxValue;
            for (short i = 1; i < 256; i++)
            {
                var c = AciToRgb(i);
                double d = Math.Pow(c.R - r, 2) + Math.Pow(c.G - g, 2) + Math.Pow(c.B - b, 2);
                if (d < bestD)
                {
                    bestD = d;
                    best = i;
                }
            }
            return best;
        }

        /// <summary>
        /// RGB of an ACI index: 1..9 the named colours, 10..249 24 hues (15° apart) in five shades,
        /// even indices full and odd ones pale, 250..255 greys.
        /// </summary>
        internal static System.Drawing.Color AciToRgb(int i)
        {
            int[][] basic = { new[] { 255, 255, 255 }, new[] { 255, 0, 0 }, new[] { 255, 255, 0 }, new[] { 0, 255, 0 }, new[] { 0, 255, 255 }, new[] { 0, 0, 255 }, new[] { 255, 0, 255 }, new[] { 255, 255, 255 }, new[] { 128, 128, 128 }, new[] { 192, 192, 192 } };
            if (i < 10 || i > 255)
            {
                int[] c = basic[i < 0 || i > 9 ? 7 : i];
                return System.Drawing.Color.FromArgb(c[0], c[1], c[2]);
            }
            if (i >= 250)
            {
                int v = 51 + (i - 250) * 204 / 5;
                return System.Drawing.Color.FromArgb(v, v, v);
            }
            double hue = (i - 10) / 10 * 15.0, sat = i % 2 == 0 ? 1 : 0.5;
            double val = new[] { 1, 0.65, 0.5, 0.3, 0.15 }[(i % 10) / 2];
            double h = hue / 60, f = h - Math.Floor(h), p = val * (1 - sat), q = val * (1 - sat * f), t = val * (1 - sat * (1 - f));
            double[] rgb;
            switch ((int)Math.Floor(h) % 6)
            {
                case 0: rgb = new[] { val, t, p }; break;
                case 1: rgb = new[] { q, val, p }; break;
                case 2: rgb = new[] { p, val, t }; break;
                case 3: rgb = new[] { p, q, val }; break;
                case 4: rgb = new[] { t, p, val }; break;
                default: rgb = new[] { val, p, q }; break;
            }
            return System.Drawing.Color.FromArgb((int)(rgb[0] * 255), (int)(rgb[1] * 255), (int)(rgb[2] * 255));
        }
    }

    public struct Transparency
    {
        /// <summary>The stand-in draws nothing, so the alpha (255 opaque, 0 fully transparent) is not kept.</summary>
        public Transparency(byte alpha)
        {
        }
    }
}
