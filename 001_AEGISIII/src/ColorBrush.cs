using System.Windows;
using System.Windows.Media;

namespace AEGISIII
{
    /// <summary>
    /// The fills and strokes of SystemUsage's charts: red (239, 3, 44) for the CPU and upload,
    /// blue (62, 234, 224) for the GPU and download.
    /// </summary>
    public static class ColorBrush
    {
        public static Brush RedBrush;
        public static Brush RedHighGradientBrush;
        public static Brush BlueBrush;
        public static Brush BlueHighGradientBrush;

        public static void SetColorBrushData()
        {
            Color red = Color.FromRgb(239, 3, 44);
            Color blue = Color.FromRgb(62, 234, 224);
            RedBrush = AreaBrush(red);
            RedHighGradientBrush = LineBrush(red);
            BlueBrush = AreaBrush(blue);
            BlueHighGradientBrush = LineBrush(blue);
        }

        /// <summary>
        /// The area under a chart's line: the hue fading out towards the baseline.
        /// </summary>
        private static Brush AreaBrush(Color c)
        {
            Brush brush = new LinearGradientBrush(Color.FromArgb(160, c.R, c.G, c.B), Color.FromArgb(0, c.R, c.G, c.B), new Point(0, 0), new Point(0, 1));
            brush.Freeze();
            return brush;
        }

        /// <summary>
        /// The line itself: from a darker shade on the left (oldest) to the full hue on the right.
        /// </summary>
        private static Brush LineBrush(Color c)
        {
            Brush brush = new LinearGradientBrush(Color.FromRgb((byte)(c.R / 2), (byte)(c.G / 2), (byte)(c.B / 2)), c, 0);
            brush.Freeze();
            return brush;
        }
    }
}
