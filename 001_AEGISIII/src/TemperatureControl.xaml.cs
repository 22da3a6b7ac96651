/*
 * A temperature gauge control that shows a reading as a bar against a fixed maximum, with a
 * draggable upper slider for the alarm threshold and an alarm check box. The constructor copies
 * its arguments into public fields and pushes them into the bar, the slider and the texts.
 * SetCurrentValue is the path for new readings: it clamps the value, redraws, and recolours
 * without notifying anyone. Moving the slider or clicking the check box recolours the bar and
 * raises UpdateDataChangeEvent, so the hosting window learns of user edits only. After
 * construction the live threshold and alarm state are read from SliderUpper and AlarmCheck, not
 * from mHighValue or bAlarmON.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace AEGISIII
{
    /// <summary>
    /// TemperatureControl.xaml 的互動邏輯
    /// </summary>
    public partial class TemperatureControl : UserControl
    {
        public event System.EventHandler UpdateDataChangeEvent;        //事件具現化EventHandler(這邊是委派具現化)
        /// <summary>
        /// The null check makes a raise with no subscriber a no-op, such as one fired while the
        /// owner has not attached yet.
        /// </summary>
        protected virtual void OnDataChange()
        {
            if (UpdateDataChangeEvent != null)
            {
                UpdateDataChangeEvent(this, System.EventArgs.Empty);        //this為事件來源者，第二個參數為事件的資料，用System.EventArgs. Empty代表我們不用指定任何資料
            }
        }

        /// <summary>
        /// Set once in the constructor; ColorAdjust picks one of them for the bar on every redraw.
        /// </summary>
        private Color WarnColor;
        private Color NormalColor;
        private Color HighColor;

        /// <summary>
        /// mSectionName is the key the owning window uses to read and write this gauge's values;
        /// mHighValue and bAlarmON are only written here at construction.
        /// </summary>
        public double mMaxValue;
        public double mHighValue;
        public double mCurrentValue;
        public bool bAlarmON;
        public string mName;
        public string mSectionName;

        public TemperatureControl(string strSectionName, string strName, double Max, double highValue, double CurrentValue, bool AlarmStatus)
        {

            try
            {
                InitializeComponent();

                // Apply the style for the Slider Thumb.
                SliderUpper.ApplyTemplate();
                // A missing template part makes the cast or the text assignment throw; the catch
                // then skips every later step, leaving fields and texts unset.
                System.Windows.Controls.Primitives.Thumb sliderThumb
                = (System.Windows.Controls.Primitives.Thumb)SliderUpper.Template.FindName("thumb", SliderUpper);
                sliderThumb.ApplyTemplate();
                //change "UPPPER" text here according to language
                TextBlock text;
                text = (TextBlock)sliderThumb.Template.FindName("UpText", sliderThumb);
                text.Text = MultiLanguage.Translate("UPPER");

                mSectionName = strSectionName;
                mName = strName;
                mMaxValue = Max;
                mHighValue = highValue;
                mCurrentValue = CurrentValue;
                bAlarmON = AlarmStatus;

                WarnColor = Color.FromArgb(255, 255, 198, 0);
                NormalColor = Color.FromArgb(255, 8, 255, 240);
                HighColor = Color.FromArgb(255, 207, 10, 44);

                TName.Text = mName;
                MaxValueText.Text = mMaxValue.ToString();
                // The bar, the mask and the slider share one maximum so the threshold and the
                // reading line up on the same scale.
                ProgressMask.Maximum = mMaxValue;
                ProgressValue.Maximum = mMaxValue;
                SliderUpper.Maximum = mMaxValue;
                // Maximum is assigned before Value because WPF coerces a range value into the
                // current range, which would clip a threshold above the old maximum.
                SliderUpper.Value = mHighValue;
                ProgressMask.Value = mHighValue;
                ProgressValue.Value = mCurrentValue;
                CurrentValueText.Text = mCurrentValue.ToString() + "℃";
                Alarm.IsChecked = bAlarmON;
                AlarmCheck.IsChecked = bAlarmON;

                ColorAdjust();

            }
            catch
            {

            }

        }

        public void SetCurrentValue(double dValue)
        {
            try
            {
                // With Minimum 0 and Maximum 100, a reading of 120 is shown as 100 and -5 as 0,
                // and mCurrentValue stores the clamped value.
                if (dValue <= ProgressValue.Minimum)
                {
                    dValue = ProgressValue.Minimum;
                }

                if(dValue >= ProgressValue.Maximum)
                {
                    dValue = ProgressValue.Maximum;
                }

                mCurrentValue = dValue;
                ProgressValue.Value = mCurrentValue;
                CurrentValueText.Text = mCurrentValue.ToString() + "℃";
                ColorAdjust();
            }
            catch
            {

            }
        }

        private void AlarmCheck_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The indicator is synced before notifying, so a handler in the owner sees both in
                // agreement.
                Alarm.IsChecked = AlarmCheck.IsChecked;
                // 呼叫事件
                OnDataChange();
            }
            catch
            {

            }

        }

        private void SliderUpper_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                double dUpper = SliderUpper.Value;
                // The mask follows the slider so the shaded part of the bar marks the threshold.
                ProgressMask.Value = dUpper;
                ColorAdjust();
                // 呼叫事件
                OnDataChange();      
            }
            catch
            {

            }

        }

        private void ColorAdjust()
        {
            try
            {
                double dUpper =SliderUpper.Value;
                // Hidden first so that only the over-threshold branch can show the icon.
                warningIcon.Visibility = Visibility.Hidden;
                // With a threshold of 80: a reading of 85 takes the high colour and shows the
                // icon, 72 to 80 take the warning colour (72 is 0.9 × 80), and below 72 the normal
                // colour.
                if (mCurrentValue > dUpper)
                {
                    ProgressValue.Foreground = new SolidColorBrush(HighColor);
                    warningIcon.Visibility = Visibility.Visible;
                }
                else if (mCurrentValue >= dUpper * 0.9 && mCurrentValue<=dUpper)
                {
                    ProgressValue.Foreground = new SolidColorBrush(WarnColor);
                }
                else
                {
                    ProgressValue.Foreground = new SolidColorBrush(NormalColor);
                }
            }
            catch
            {

            }

        }




    }
}
