using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AEGISIII
{
    /// <summary>
    /// One voltage of ThresholdWindow. System.ini holds millivolts; the control shows volts, and
    /// ThresholdWindow writes the sliders back times 1000.
    /// </summary>
    public partial class VoltageControl : UserControl
    {
        /// <summary>
        /// Raised after the alarm check box is clicked or a slider moves.
        /// </summary>
        public event System.EventHandler UpdateDataChangeEvent;

        public string mSectionName;
        private double mCurrentValue;

        /// <summary>
        /// upper is the highest limit a slider may take and max the top of the bar; defaultHigh
        /// and defaultLow are the limits set, current the reading, all in millivolts.
        /// </summary>
        public VoltageControl(string strSectionName, string strName, double upper, double max, double defaultHigh, double defaultLow, int current, bool AlarmStatus)
        {
            InitializeComponent();

            mSectionName = strSectionName;
            VName.Text = strName;
            MaxValueText.Text = (max / 1000).ToString() + "V";
            // Maximum before Value, or WPF coerces the value into the default range.
            ProgressValue.Maximum = max / 1000;
            SliderUpper.Maximum = upper / 1000;
            SliderLower.Maximum = upper / 1000;
            SliderUpper.Value = defaultHigh / 1000;
            SliderLower.Value = defaultLow / 1000;
            AlarmCheck.IsChecked = AlarmStatus;
            SetCurrentValue(current);
        }

        public void SetCurrentValue(int iMilliVolt)
        {
            mCurrentValue = iMilliVolt / 1000.0;
            ProgressValue.Value = mCurrentValue;
            CurrentValueText.Text = mCurrentValue.ToString() + "V";
            ColorAdjust();
        }

        /// <summary>
        /// A reading outside the lower and upper limits shows red with the icon.
        /// </summary>
        private void ColorAdjust()
        {
            bool outside = mCurrentValue > SliderUpper.Value || mCurrentValue < SliderLower.Value;
            warningIcon.Visibility = outside ? Visibility.Visible : Visibility.Hidden;
            ProgressValue.Foreground = new SolidColorBrush(outside ? Color.FromArgb(255, 207, 10, 44) : Color.FromArgb(255, 8, 255, 240));
        }

        private void AlarmCheck_Click(object sender, RoutedEventArgs e)
        {
            UpdateDataChangeEvent?.Invoke(this, System.EventArgs.Empty);
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (IsInitialized)
            {
                ColorAdjust();
                UpdateDataChangeEvent?.Invoke(this, System.EventArgs.Empty);
            }
        }
    }
}
