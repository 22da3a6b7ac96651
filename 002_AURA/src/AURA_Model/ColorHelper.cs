using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace AURA.AURA_Model
{
    /// <summary>
    /// Draws the zone images of the preview: a zone in one colour, a frame of each animated effect,
    /// and the saturation/value triangle of the colour picker. Each frame keeps the shape's alpha
    /// and is frozen, so the effect timers may use it.
    /// </summary>
    public class ColorHelper
    {
        // ColorPickerWindow's TriangleCanvas.
        private const int TRIANGLE_WIDTH = 200;
        private const int TRIANGLE_HEIGHT = 238;

        /// <summary>
        /// The shape in the tint's colour; the tint's alpha is not used.
        /// </summary>
        public ImageSource BrushColor(Color tint, BitmapSource image)
        {
            return Paint(image, (x, y) => Color.FromRgb(tint.R, tint.G, tint.B));
        }

        /// <summary>
        /// The colour at percent of its brightness.
        /// </summary>
        public Color ChangeColorBrightness(Color c, int percent)
        {
            return Color.FromArgb(c.A, (byte)(c.R * percent / 100), (byte)(c.G * percent / 100), (byte)(c.B * percent / 100));
        }

        /// <summary>
        /// The full hue circle across the shape ("Horizontal", "Vertical") starting at hue, or the
        /// whole shape in that hue ("Non", "NonForLogo").
        /// </summary>
        public ImageSource RainbowAnimation(int hue, BitmapImage shape, string direction)
        {
            return Paint(shape, (x, y) =>
            {
                double shift = 0;
                if (direction == "Horizontal")
                    shift = 360.0 * x / shape.PixelWidth;
                else if (direction == "Vertical")
                    shift = 360.0 * y / shape.PixelHeight;
                return ColorFromHSV((hue + shift) % 360, 1, 1);
            });
        }

        /// <summary>
        /// A comet whose head is at position along the direction (x for "Horizontal", y
        /// otherwise), its tail fading over length pixels behind it.
        /// </summary>
        public ImageSource CometAnimation(Color c, BitmapImage shape, int length, double position, string direction)
        {
            return Paint(shape, (x, y) => Color.FromArgb(Tail(position - (direction == "Horizontal" ? x : y), length), c.R, c.G, c.B));
        }

        /// <summary>
        /// Comets one after another, gap pixels between the end of a tail and the next head.
        /// </summary>
        public ImageSource FlashAndDashAnimation(Color c, BitmapImage shape, int length, double position, string direction, int gap)
        {
            return Paint(shape, (x, y) =>
            {
                double behind = position - (direction == "Horizontal" ? x : y);
                return Color.FromArgb(Tail(behind < 0 ? behind : behind % (length + gap), length), c.R, c.G, c.B);
            });
        }

        /// <summary>
        /// The triangle of ColorPickerWindow for a hue, drawn by the mapping that
        /// ColorPickerWindow.TrianglePosToRGB reads back: at column X the rows v to
        /// TRIANGLE_HEIGHT - v, v growing from 0 on the left edge to half the height at the tip.
        /// </summary>
        public ImageSource RunTriangleUpdaterAsync(double hue)
        {
            int side = (int)(TRIANGLE_HEIGHT * 0.5);
            double delta = 1 / (double)TRIANGLE_WIDTH;
            int stride = TRIANGLE_WIDTH * 4;
            byte[] pixels = new byte[stride * TRIANGLE_HEIGHT];
            for (int x = 0; x < TRIANGLE_WIDTH; x++)
            {
                int v = (int)(side * (1 - delta * (TRIANGLE_WIDTH - 1 - x)));
                int bottom = TRIANGLE_HEIGHT - v;
                for (int y = v; y <= bottom && y < TRIANGLE_HEIGHT; y++)
                {
                    double s = 1 - 1.0 * (y + bottom - TRIANGLE_HEIGHT) / TRIANGLE_HEIGHT;
                    double v2 = Math.Max(0.5, 1 - (double)(bottom - y) / TRIANGLE_HEIGHT);
                    Color color = ColorFromHSV(hue, v2, s);
                    int i = y * stride + x * 4;
                    pixels[i] = color.B;
                    pixels[i + 1] = color.G;
                    pixels[i + 2] = color.R;
                    pixels[i + 3] = 255;
                }
            }
            BitmapSource triangle = BitmapSource.Create(TRIANGLE_WIDTH, TRIANGLE_HEIGHT, 96, 96, PixelFormats.Bgra32, null, pixels, stride);
            triangle.Freeze();
            return triangle;
        }

        /// <summary>
        /// Hue in degrees (0 to 360), saturation and value from 0 to 1.
        /// </summary>
        public Color ColorFromHSV(double hue, double saturation, double value)
        {
            int sector = (int)Math.Floor(hue / 60) % 6;
            double f = hue / 60 - Math.Floor(hue / 60);
            byte v = (byte)Math.Round(value * 255);
            byte p = (byte)Math.Round(value * (1 - saturation) * 255);
            byte q = (byte)Math.Round(value * (1 - f * saturation) * 255);
            byte t = (byte)Math.Round(value * (1 - (1 - f) * saturation) * 255);
            switch (sector)
            {
                case 0: return Color.FromRgb(v, t, p);
                case 1: return Color.FromRgb(q, v, p);
                case 2: return Color.FromRgb(p, v, t);
                case 3: return Color.FromRgb(p, q, v);
                case 4: return Color.FromRgb(t, p, v);
                default: return Color.FromRgb(v, p, q);
            }
        }

        /// <summary>
        /// The opacity of a point `behind` pixels behind a comet's head: full at the head,
        /// none past the tail's length or ahead of the head.
        /// </summary>
        private static byte Tail(double behind, int length)
        {
            return (behind < 0 || behind >= length) ? (byte)0 : (byte)(255 * (1 - behind / length));
        }

        /// <summary>
        /// Each pixel of the shape in the colour paint gives it; that colour's alpha scales the
        /// shape's own.
        /// </summary>
        private static BitmapSource Paint(BitmapSource shape, Func<int, int, Color> paint)
        {
            FormatConvertedBitmap source = new FormatConvertedBitmap(shape, PixelFormats.Bgra32, null, 0);
            int width = source.PixelWidth;
            int height = source.PixelHeight;
            int stride = width * 4;
            byte[] pixels = new byte[stride * height];
            source.CopyPixels(pixels, stride, 0);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int i = y * stride + x * 4;
                    Color color = paint(x, y);
                    pixels[i] = color.B;
                    pixels[i + 1] = color.G;
                    pixels[i + 2] = color.R;
                    pixels[i + 3] = (byte)(pixels[i + 3] * color.A / 255);
                }
            }
            BitmapSource result = BitmapSource.Create(width, height, shape.DpiX, shape.DpiY, PixelFormats.Bgra32, null, pixels, stride);
            result.Freeze();
            return result;
        }
    }
}
