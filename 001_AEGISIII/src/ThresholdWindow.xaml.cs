/*
 * A modal dialog that loads temperature and voltage thresholds from an INI file under local
 * application data, lets the user edit them, and writes them back on Apply. Construction reads
 * each numbered section and adds one gauge control per entry, then scales the window and
 * translates its texts. ShowSetting puts a mask over the owner, starts a three-second timer that
 * re-reads every "Current" key to refresh readings, and blocks until the dialog closes. A change
 * event from any gauge enables Apply; Apply writes all gauges and disables it again. Close and
 * Cancel both stop the timer and remove the mask.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace AEGISIII
{
    /// <summary>
    /// ThresholdWindow.xaml 的互動邏輯
    /// </summary>
    public partial class ThresholdWindow : Window
    {
        /// <summary>
        /// ShowSetting returns this after the dialog closes: true once Apply has saved.
        /// </summary>
        private bool SaveIf;
        /// <summary>
        /// Scale factors from the caller; the scaled size is their product with the DPI factor.
        /// </summary>
        private double m_dScaleX;
        private double m_dScaleY;
        private double m_dDpiFactor;
        /// <summary>
        /// Unscaled size recorded before scaling; ShowSetting derives the mask size from it.
        /// </summary>
        private double m_OriginWidth;
        private double m_OriginHeight;

        private int ItemCount;

        // System.ini位置
        private string SystemIniPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\BRIVERIA\\AEGIS III\\System.ini";

        //定時器
        DispatcherTimer timer = new DispatcherTimer();

        /// <summary>
        /// The gauges are built before the window is resized, so their count does not depend on the
        /// scale.
        /// </summary>
        public ThresholdWindow(double dsX, double dsY, double dDpiFactor)
        {
            try
            {
                InitializeComponent();

                // 先初始化各項設定值
                SetSliderInitialValue();

                m_dScaleX = dsX;
                m_dScaleY = dsY;
                m_dDpiFactor = dDpiFactor;

                // 先取得視窗長寬
                m_OriginWidth = this.Width;
                // Saved before the next lines overwrite Width and Height.
                m_OriginHeight = this.Height;

                // 重設視窗長寬
                this.Width = this.Width * m_dScaleX * m_dDpiFactor;
                this.Height = this.Height * m_dScaleY * m_dDpiFactor;

                MainGrid.Width = this.Width;
                MainGrid.Height = this.Height;

                // Scale
                ContentGrid.RenderTransform = new ScaleTransform(m_dScaleX * m_dDpiFactor, m_dScaleY * m_dDpiFactor, ContentGrid.Width / 2, ContentGrid.Height / 2);

                // 套版
                BtnYes.ApplyTemplate();
                TextBlock yesText = (TextBlock)BtnYes.Template.FindName("TextContent", BtnYes);
                yesText.Text = MultiLanguage.Translate("APPLY");


                BtnCancel.ApplyTemplate();
                TextBlock cancelText = (TextBlock)BtnCancel.Template.FindName("TextContent", BtnCancel);
                cancelText.Text = MultiLanguage.Translate("CANCEL");

                TemperatureText.Text = "[ " + MultiLanguage.Translate("TEMPERATURE") + " ]";
                VoltageText.Text = "[ " + MultiLanguage.Translate("VOLTAGE") + " ]";

                // 設定更新設定值的UI事件
                timer.Interval = TimeSpan.FromSeconds(3);
                // Configured here but not started until ShowSetting, so no periodic reads happen
                // before the dialog is shown.
                timer.Tick += GetThresHoldData;


            }
            catch(Exception ex)
            {

            }

        }

        /// <summary>
        /// Returns the default when the key or file is missing, which turns absent counts into zero
        /// gauges and absent values into 0.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.U4)]
        static extern int GetPrivateProfileInt(
           [MarshalAs(UnmanagedType.LPTStr)] string section,
           [MarshalAs(UnmanagedType.LPTStr)] string key,
           [MarshalAs(UnmanagedType.I4)] int defaultValue,
           [MarshalAs(UnmanagedType.LPTStr)] string filePath);


        /// <summary>
        /// Copies at most size characters into returnValue, or the default when the key is missing.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.U4)]
        static extern uint GetPrivateProfileString(
            [MarshalAs(UnmanagedType.LPTStr)] string section,
            [MarshalAs(UnmanagedType.LPTStr)] string key,
            [MarshalAs(UnmanagedType.LPTStr)] string defaultValue,
            [MarshalAs(UnmanagedType.LPTStr)] System.Text.StringBuilder returnValue,
            [MarshalAs(UnmanagedType.U4)] uint size,
            [MarshalAs(UnmanagedType.LPTStr)] string filePath);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        static extern bool WritePrivateProfileString(string section, string key, string value, string iniFilePath);



        /// <summary>
        /// The timer is stopped before closing so no tick reads the file after the window is gone;
        /// SetMask(false, 0, 0) undoes the mask ShowSetting added.
        /// </summary>
        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            //關閉定時器
            timer.IsEnabled = false;
            CommonFunction.SetMask(false, 0, 0);
            Close();           
        }

        /// <summary>
        /// Cancel writes nothing, but SaveIf keeps any true set by an earlier Apply, so ShowSetting
        /// can still return true.
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            //關閉定時器
            timer.IsEnabled = false;
            CommonFunction.SetMask(false, 0, 0);
            Close();
        }



        /// <summary>
        /// One 32-character buffer reused for every name read, so each read replaces the last one.
        /// </summary>
        private System.Text.StringBuilder ReadIniTemp = new System.Text.StringBuilder(32);
       
        public bool ShowSetting(Window OwnerW)
        {
            try
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                Owner = OwnerW;


                // The mask is the unscaled size less 15 and 18, e.g. 600 × 400 gives 585 × 382; a
                // width under 15 makes the UInt32 conversion throw, so the dialog is not shown and
                // false is returned.
                uint nWidth = Convert.ToUInt32(m_OriginWidth - 15);
                int nHeight = Convert.ToInt32(m_OriginHeight - 18);


                CommonFunction.SetMask(true, nWidth, nHeight);

                //開啟定時器
                timer.IsEnabled = true;

                this.ShowInTaskbar = false;
                // Blocks until the window closes, so SaveIf is read only after the user finishes.
                ShowDialog();
            }
            catch (Exception ex)
            {
            }

            return SaveIf;
        }




        private void SetSliderInitialValue()
        {
            try
            {
                double dUpperValue, dMaxValue, dDefaultValue, dDefaultLow;
                int iValue;
                bool bAlarmStatus;
                string strName;

                // 讀取所有的溫度設定值
                int TMPCount = GetPrivateProfileInt("Temperature", "Count", 0, SystemIniPath);
                // Sections are named Temperature-0, Temperature-1 and so on up to Count minus one.
                for (int i=0; i<TMPCount; i++)
                {
                    string strSectionName = "Temperature-" + i.ToString();
                    GetPrivateProfileString(strSectionName, "Name", "", ReadIniTemp, 32, SystemIniPath);
                    strName = ReadIniTemp.ToString();
                    dDefaultValue = GetPrivateProfileInt(strSectionName, "Default", 0, SystemIniPath);
                    iValue = GetPrivateProfileInt(strSectionName, "Current", 0, SystemIniPath);
                    bAlarmStatus = GetPrivateProfileInt(strSectionName, "Alert", 0, SystemIniPath) != 0;
                    // Temperature gauges use a fixed maximum of 100, with Default as the threshold
                    // and Current as the reading.
                    TemperatureControl TempControl = new TemperatureControl(strSectionName, strName, 100, dDefaultValue, iValue, bAlarmStatus);
                    // Subscribed after construction, so the gauge's own setup cannot enable Apply.
                    TempControl.UpdateDataChangeEvent += this.UIChange;
                    TemperatureSP.Children.Add(TempControl);
                }

                //讀取所有電壓設定值
                int iVoltageCount = GetPrivateProfileInt("Voltage", "Count", 0, SystemIniPath);
                for (int j = 0; j < iVoltageCount; j++)
                {
                    string strSectionName = "Voltage-" + j.ToString();
                    GetPrivateProfileString(strSectionName, "Name", "", ReadIniTemp, 32, SystemIniPath);
                    strName = ReadIniTemp.ToString();
                    // Values are passed to VoltageControl exactly as read; SaveChangeData writes
                    // the slider values multiplied by 1000.
                    dUpperValue = GetPrivateProfileInt(strSectionName, "ThresholdHigh", 0, SystemIniPath);
                    dMaxValue = GetPrivateProfileInt(strSectionName, "Threshold", 0, SystemIniPath);
                    dDefaultValue = GetPrivateProfileInt(strSectionName, "Default_High", 0, SystemIniPath);
                    dDefaultLow = GetPrivateProfileInt(strSectionName, "Default_Low", 0, SystemIniPath);
                    iValue = GetPrivateProfileInt(strSectionName, "Current", 0, SystemIniPath);
                    bAlarmStatus = GetPrivateProfileInt(strSectionName, "Alert", 0, SystemIniPath) != 0;
                    VoltageControl VoltageControl = new VoltageControl(strSectionName, strName, dUpperValue, dMaxValue, dDefaultValue, dDefaultLow, iValue, bAlarmStatus);
                    VoltageControl.UpdateDataChangeEvent += this.UIChange;
                    VoltageSP.Children.Add(VoltageControl);
                }

                ItemCount = TMPCount + iVoltageCount;

            }
            catch
            {

            }

        }

        private void BtnYes_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // SaveChangeData catches its own exceptions, so SaveIf becomes true whenever this
                // handler reaches it.
                SaveChangeData();
                SaveIf = true;
                //立即儲存過資料後，套用鈕恢復灰色
                BtnYes.IsEnabled = false;
            }
            catch
            {

            }

        }




        /// <summary>
        /// Timer tick: re-reads each section's Current key and passes it to the gauge, which clamps
        /// and recolours it; a missing key yields 0.
        /// </summary>
        private void GetThresHoldData(object sender, EventArgs e)
        {
            try
            {
                int data;

                foreach (UserControl control in TemperatureSP.Children)
                {
                    // Every child is cast to the gauge type; one of another type throws and ends
                    // the tick for all the children after it.
                    TemperatureControl TempControl = (TemperatureControl)control;
                    data = GetPrivateProfileInt(TempControl.mSectionName, "Current", 0, SystemIniPath);
                    TempControl.SetCurrentValue(data);
                }

                foreach (UserControl control in VoltageSP.Children)
                {
                    VoltageControl VoltControl = (VoltageControl)control;                 
                    data = GetPrivateProfileInt(VoltControl.mSectionName, "Current", 0, SystemIniPath);                   
                    VoltControl.SetCurrentValue(data);
                }


            }
            catch
            {

            }

        }

        /// <summary>
        /// Shared handler for every gauge, so any slider move or alarm click re-enables Apply.
        /// </summary>
        protected void UIChange(object sender, EventArgs e)
        {
            try
            {
                // 當觸發使用者可設定的UI狀態時，套用鈕才可觸發
                BtnYes.IsEnabled = true;
            }
            catch
            {

            }
        }

        private void SaveChangeData()
        {
            try
            {

                // 儲存設定值
                double dHigh;
                double dLow;
                foreach (UserControl control in TemperatureSP.Children)
                {
                    TemperatureControl TempControl = (TemperatureControl)control;
                    dHigh = TempControl.SliderUpper.Value;
                    // The threshold is written with double.ToString, so a slider at 75 writes
                    // "75".
                    WritePrivateProfileString(TempControl.mSectionName, "Default", dHigh.ToString(), SystemIniPath);
                    // A null IsChecked is written as "0", the same as unchecked.
                    WritePrivateProfileString(TempControl.mSectionName, "Alert", TempControl.AlarmCheck.IsChecked == true ? "1" : "0", SystemIniPath);
                }
                foreach (UserControl control in VoltageSP.Children)
                {
                    VoltageControl VoltControl = (VoltageControl)control;
                    // Voltage thresholds are stored in thousandths: a slider value of 1.35 becomes
                    // 1350 after multiplying by 1000 and rounding to a whole number.
                    dHigh = System.Math.Round(VoltControl.SliderUpper.Value * 1000, 0);
                    dLow = System.Math.Round(VoltControl.SliderLower.Value * 1000, 0);
                    WritePrivateProfileString(VoltControl.mSectionName, "Default_Low", dLow.ToString(), SystemIniPath);
                    WritePrivateProfileString(VoltControl.mSectionName, "Default_High", dHigh.ToString(), SystemIniPath);
                    WritePrivateProfileString(VoltControl.mSectionName, "Alert", VoltControl.AlarmCheck.IsChecked == true ? "1" : "0", SystemIniPath);
                }






            }
            catch
            {

            }

        }


    }
}
