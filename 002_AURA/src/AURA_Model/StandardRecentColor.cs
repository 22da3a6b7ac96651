using System.Windows.Media;

namespace AURA.AURA_Model
{
    public class StandardRecentColor
    {
        /// <summary>
        /// One int per slot, for all ten slots; nothing here sets it, so every entry starts at
        /// zero.
        /// </summary>
        public int[] IsDefined;
        public int RecentCount;

        /// <summary>
        /// The same index in each Standard array (color, picker positions, hue) describes the same
        /// slot, and likewise for the Recent arrays.
        /// </summary>
        public Color[] StandardColor, RecentColor;
        
        public int[] StandardCirclePickerX, StandardCirclePickerY, StandardTrianglePickerX, StandardTrianglePickerY;
        public int[] RecentCirclePickerX, RecentCirclePickerY, RecentTrianglePickerX, RecentTrianglePickerY;

        public int[] StandardHue;//Used to init the hue slider
        public int[] RecentHue;

        /// <summary>
        /// Each array gets length ten, so indexes zero to nine are valid in all of them and index
        /// ten throws.
        /// </summary>
        public StandardRecentColor()
        {
            IsDefined = new int[10];

            StandardColor = new Color[10];
            RecentColor = new Color[10];

            StandardCirclePickerX = new int[10];
            StandardCirclePickerY = new int[10];
            StandardTrianglePickerX = new int[10];
            StandardTrianglePickerY = new int[10];

            RecentCirclePickerX = new int[10];
            RecentCirclePickerY = new int[10];
            RecentTrianglePickerX = new int[10];
            RecentTrianglePickerY = new int[10];

            StandardHue = new int[10];
            RecentHue = new int[10];
        }
    }
}
