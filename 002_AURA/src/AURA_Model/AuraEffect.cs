using System.Windows;
using System.Windows.Media;

namespace AURA.AURA_Model
{
    /// <summary>
    /// Each array holds up to 10 entries per zone. colorCount and colorIndex index into them.
    /// </summary>
    public class AuraZoneData
    {
        public Color[] zoneColor = new Color[10];

        public int[] CirclePickerX = new int[10];

        public int[] CirclePickerY = new int[10];

        public int[] TrianglePickerX = new int[10];

        public int[] TrianglePickerY = new int[10];

        public int[] Hue = new int[10];

        public int colorCount;

        public int colorIndex;

        public int sec;

        public int tune;

        public int BrightnessLevel;
    }

    /// <summary>
    /// One instance per zone. The main page reads entries 0 to 3, and Power 1 means on, 0 off, and
    /// 2 for GL12CP disables the switch.
    /// </summary>
    public class AuraEffectUserDefine
    {
        public int Power;
        public int StaticEffect;            // Mode Option
        public int PulseEffect;             // Mode Option
        public int PulseEffectSlow;         // Pulse Speed Option
        public int PulseEffectFast;         // Pulse Speed Option
        public int PulseEffectMedium;       // Pulse Speed Option
        public int WaveEffect;              // Mode Option
        public int WaveEffectTwoUp;         // Wave Direction Option
        public int WaveEffectTwoDown;       // Wave Direction Option
        public int WaveEffectLeft;          // Wave Direction Option
        public int WaveEffectRight;         // Wave Direction Option
        public int WaveEffectUp;            // Wave Direction Option
        public int WaveEffectDown;          // Wave Direction Option
        public int WaveEffectSlow;          // Wave Speed Option
        public int WaveEffectFast;          // Wave Speed Option
        public int RainbowEffect;           // Mode Option
        public int CometEffect;             // Mode Option
        public int FlashAndDashEffect;      // Mode Option
        public int StrobingEffect;          // Mode Option
        public int ColorCycleEffect;        // Mode Option
        public int MusicEffect;             // Mode Option
        public int TemperatureEffect;       // Mode Option
        public int BladeEffect;

        public int Effect;
        public int Speed;
        public int Direction;

        public int Music_Index;
        /// <summary>
        /// Temperature bounds default to 60.0 upper and 30.0 lower.
        /// </summary>
        public double TemperatureUpperBnd = 60.0;            // The upper bound of GPU temperature
        public double TemperatureLowerBnd = 30.0;            // The lower bound of GPU temperature
    }
}
