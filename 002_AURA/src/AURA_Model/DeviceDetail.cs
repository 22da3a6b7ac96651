namespace AURA.AURA_Model
{
    /// <summary>
    /// One lighting device or zone: its name and id, and the effect set on it.
    /// </summary>
    public class DeviceDetail
    {
        public string name;
        public string id;
        public int color;
        public int speed;
        public int direction;
        public double hue;
        public double saturation;
        public double lightness;
        public double hue2;
        public bool hashue2;
    }
}
