/*
 * Drives a modal WPF window for GPU overclock settings. It calls a native helper DLL to read and
 * write offsets for a mode number stored in an ini file. ShowSetting dims the owner with a mask,
 * prepares the UI and opens the dialog on a disclaimer panel. Accepting it waits for a one-time
 * background read of the hardware ranges, bounds the sliders with them and starts a one-second
 * timer. That timer loads the stored values once per showing and reloads them whenever the ini
 * mode changes, while Apply and Reset push slider values or defaults to the helper. Ranges,
 * current values, mode and flags are static, so every instance in the process shares them.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace GPUOverClock
{
    /// <summary>
    /// SettingWindow.xaml 的互動邏輯
    /// </summary>
    public partial class SettingWindow : System.Windows.Window
    {
        /// <summary>
        /// Native entry points in the helper DLL, all keyed by a mode number and exchanging values
        /// as 32-bit integers; GPU_Set writes the six values for a mode, and GPU_Get fills its ref
        /// arguments in place.
        /// </summary>
        [DllImport("AEGIS_III_SysModeHelper.dll", CharSet = CharSet.Unicode)]
        public static extern bool GPU_Set(Int32 nMode, Int32 nGPUOffsetMByte, Int32 nMemoryOffsetMByte, Int32 nVoltageOffsetRadio, Int32 nFanRatio, Int32 nPowerTargetRatio);
        [DllImport("AEGIS_III_SysModeHelper.dll", CharSet = CharSet.Unicode)]
        public static extern bool GPU_Get(Int32 nMode, ref Int32 pnGPUOffsetMByte, ref Int32 pnMemoryOffsetMByte, ref Int32 pnVoltageOffsetRadio, ref Int32 pnFanRatio, ref Int32 pnPowerTargetRatio);
        /// <summary>
        /// Asks the helper to restore its default values for the given mode; ResetBtn_Click reads
        /// them back afterwards with GPU_Get.
        /// </summary>
        [DllImport("AEGIS_III_SysModeHelper.dll", CharSet = CharSet.Unicode)]
        public static extern bool GPU_Set_Default(Int32 nMode);
        /// <summary>
        /// Fills eight ref arguments with the min and max of GPU offset, memory offset, fan and
        /// power target, in that order; it is called once, on the background thread started in
        /// Init_Setting_UI.
        /// </summary>
        [DllImport("AEGIS_III_SysModeHelper.dll", CharSet = CharSet.Unicode)]
        public static extern bool GPU_Get_OCRange(ref Int32 pnGPUOffsetMin, ref Int32 pnGPUOffsetMax, ref Int32 pnMemoryOffsetMin, ref Int32 pnMemoryOffsetMax, ref Int32 pnFanMin, ref Int32 pnFanMax, ref Int32 pnPowerTargetMin, ref Int32 pnPowerTargetMax);

        /// <summary>
        /// A Windows Forms timer raises Tick through the message loop of the UI thread that owns
        /// this window, so the tick handler can touch controls and the static values without
        /// marshalling.
        /// </summary>
        private System.Windows.Forms.Timer m_TimerGetGPUInfo = new System.Windows.Forms.Timer();

        static String m_strRootPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
        static String m_strGadgetPath = m_strRootPath + "\\GPU OVERCLOCK\\";
        static String m_strAEGISHelperPath = m_strRootPath + "\\AEGIS_III_SysModeHelper.dll";
        /// <summary>
        /// Ini file from which Init_Setting_UI and the timer read the integer key "Current OC
        /// Status" in section "System" as the overclock mode.
        /// </summary>
        static String m_strConfigPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\BRIVERIA\\AEGIS III\\System.ini";

        /// <summary>
        /// Scale factors passed to the constructor; the origin size keeps the unscaled XAML size,
        /// which ShowSetting uses to size the mask.
        /// </summary>
        double m_dScaleX = 0;
        double m_dScaleY = 0;
        double m_dDpiFactor = 0;
        double m_OriginWidth = 0;
        double m_OriginHeight = 0;

        /// <summary>
        /// Static, so the creation status reported by any instance is that of the most recently
        /// constructed window.
        /// </summary>
        private static bool m_bSuccessCreate = false;
        private static String[] m_strSpeedArray = new String[6];
        /// <summary>
        /// Slider bounds start at 0 to 100 and are overwritten by GPU_Get_OCRange on the background
        /// thread; AcceptBtn_Click copies them onto the sliders only after joining that thread.
        /// </summary>
        private static int m_nGPUOffsetMin = 0;
        private static int m_nGPUOffsetMax = 100;
        private static int m_nMemoryOffsetMin = 0;
        private static int m_nMemoryOffsetMax = 100;
        private static int m_nFanTargetMin = 0;
        private static int m_nFanTargetMax = 100;
        private static int m_nPowerTargetMin = 0;
        private static int m_nPowerTargetMax = 100;
        /// <summary>
        /// Values for the current mode, filled by GPU_Get and changed by ApplyBtn_Click; fan 30 and
        /// power 80 apply only until the first read. The voltage offset has no slider and is passed
        /// back to GPU_Set as last read.
        /// </summary>
        private static int m_nCurrentGPUOffset = 0;
        private static int m_nCurrentMemoryOffset = 0;
        private static int m_nCurrentVoltageOffset = 0;
        private static int m_nCurrentFanTarget = 30;
        private static int m_nCurrentPowerTarget = 80;
        /// <summary>
        /// -1 until Init_Setting_UI reads the mode from the ini file, which maps a stored -1 to 0.
        /// </summary>
        private static int m_nCurrentMode = -1;
        private static Boolean m_bInitialize = false;
        private static Boolean m_bSetDefault = false;
        /// <summary>
        /// Kept so AcceptBtn_Click can join the range-reading thread before it uses the range
        /// fields.
        /// </summary>
        private static System.Threading.Thread m_trdGetOCRange = null;
        /// <summary>
        /// RunWorkerAsync is used only to get bgWorker_RunWorkerCompleted raised back on the UI
        /// thread, where it refreshes the sliders.
        /// </summary>
        private System.ComponentModel.BackgroundWorker m_bgWorker_MainThread = new BackgroundWorker();
        /// <summary>
        /// Scales the window by each axis factor times the DPI factor: a 600x400 XAML window with
        /// scales 1.5 and 1.2 and DPI factor 1.25 becomes 1125x600. The content grid keeps its XAML
        /// size and is drawn scaled around its own centre instead. Any exception is logged and
        /// recorded as a failed creation for GetCreateStatus.
        /// </summary>
        public SettingWindow(double dsX, double dsY, double dDpiFactor)
        {
            try
            {
                InitializeComponent();

                m_dScaleX = dsX;
                m_dScaleY = dsY;
                m_dDpiFactor = dDpiFactor;

                // Captured before the resize below, so ShowSetting can size the mask from the
                // unscaled dimensions.
                m_OriginWidth = this.Width;
                m_OriginHeight = this.Height;

                this.Width = this.Width * m_dScaleX * m_dDpiFactor;
                this.Height = this.Height * m_dScaleY * m_dDpiFactor;

                MainGrid.Width = this.Width;
                MainGrid.Height = this.Height;

                ContentGrid.RenderTransform = new ScaleTransform(m_dScaleX * m_dDpiFactor, m_dScaleY * m_dDpiFactor, ContentGrid.Width / 2, ContentGrid.Height / 2);

                m_bSuccessCreate = true;
            }
            catch (System.Exception ex)
            {
                Logger.log_error(ex.Message, 0, ex.Source, "SettingWindow()");
                m_bSuccessCreate = false;
            }
        }

        /// <summary>
        /// Reads the static flag set by the constructor; callers check it before ShowSetting.
        /// </summary>
        public bool GetCreateStatus()
        {
            return m_bSuccessCreate;
        }
        /// <summary>
        /// Returns true only after the modal dialog has ended, or false if setup throws. The mask
        /// is the unscaled size minus 10 on each axis, so 600x400 gives 590x390. A width under 10
        /// makes Convert.ToUInt32 throw, and that exception is caught here.
        /// </summary>
        public bool ShowSetting(System.Windows.Window OwnerW)
        {
            try
            {

                this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                this.Owner = OwnerW;

                System.UInt32 nWidth = Convert.ToUInt32(m_OriginWidth - 10);
                int nHeight = Convert.ToInt32(m_OriginHeight - 10);
                CommonFunction.SetMask(true, nWidth, nHeight);

                // Must run before ShowDialog, which blocks until the dialog ends, so the
                // disclaimer panel, texts and mode are ready when the window first appears.
                Init_Setting_UI();

                this.ShowDialog();

                return true;
            }
            catch (System.Exception ex)
            {
                Logger.log_error(ex.Message, 0, ex.Source, "ShowSetting()");
                return false;
            }
        }
        private void Init_Setting_UI()
        {
            try
            {
                // Each showing opens on the disclaimer panel; the sliders become visible only
                // after AcceptBtn_Click.
                this.MainFunction.Visibility = System.Windows.Visibility.Collapsed;
                this.BeforeEnter.Visibility = System.Windows.Visibility.Visible;

                // The hardware ranges are read once per process on a background STA thread, and
                // m_bInitialize is set only after that call returns. Until then the timer tick and
                // GetGraphicInfo do nothing, and AcceptBtn_Click waits for the thread before it
                // shows the ranges.
                if (!m_bInitialize)
                {
                    System.Threading.Thread trd = new System.Threading.Thread(delegate ()
                    {
                        GPU_Get_OCRange(ref m_nGPUOffsetMin, ref m_nGPUOffsetMax, ref m_nMemoryOffsetMin, ref m_nMemoryOffsetMax, ref m_nFanTargetMin, ref m_nFanTargetMax, ref m_nPowerTargetMin, ref m_nPowerTargetMax);
                        m_bInitialize = true;
                    });
                    // Background, so an unfinished range read does not keep the process alive
                    // after the UI exits.
                    trd.SetApartmentState(System.Threading.ApartmentState.STA);
                    trd.IsBackground = true;
                    trd.Start();
                    m_trdGetOCRange = trd;

                    // Per-language layout nudges: each branch moves the second warning line up or
                    // down, and some also shift the reset button and its label left by fixed
                    // amounts. French, for example, moves the button 248 units left and the label
                    // 130.
                    if (MultiLanguage.g_szCountryName.CompareTo("TChinese") == 0)
                    {
                        WarningSecond.Margin = new System.Windows.Thickness(WarningSecond.Margin.Left, WarningSecond.Margin.Top - 55, WarningSecond.Margin.Right, WarningSecond.Margin.Bottom);
                    }
                    else if (MultiLanguage.g_szCountryName.CompareTo("SChinese") == 0)
                    {
                        WarningSecond.Margin = new System.Windows.Thickness(WarningSecond.Margin.Left, WarningSecond.Margin.Top - 40, WarningSecond.Margin.Right, WarningSecond.Margin.Bottom);
                    }
                    else if (MultiLanguage.g_szCountryName.CompareTo("German") == 0)
                    {
                        WarningSecond.Margin = new System.Windows.Thickness(WarningSecond.Margin.Left, WarningSecond.Margin.Top - 15, WarningSecond.Margin.Right, WarningSecond.Margin.Bottom);
                        ResetBtn.Margin = new System.Windows.Thickness(ResetBtn.Margin.Left - 110, ResetBtn.Margin.Top, ResetBtn.Margin.Right, ResetBtn.Margin.Bottom);
                        ResetText.Margin = new System.Windows.Thickness(ResetText.Margin.Left - 60, ResetText.Margin.Top, ResetText.Margin.Right, ResetText.Margin.Bottom);
                    }
                    else if (MultiLanguage.g_szCountryName.CompareTo("French") == 0)
                    {
                        WarningSecond.Margin = new System.Windows.Thickness(WarningSecond.Margin.Left, WarningSecond.Margin.Top + 10, WarningSecond.Margin.Right, WarningSecond.Margin.Bottom);
                        ResetBtn.Margin = new System.Windows.Thickness(ResetBtn.Margin.Left - 248, ResetBtn.Margin.Top, ResetBtn.Margin.Right, ResetBtn.Margin.Bottom);
                        ResetText.Margin = new System.Windows.Thickness(ResetText.Margin.Left - 130, ResetText.Margin.Top, ResetText.Margin.Right, ResetText.Margin.Bottom);
                    }
                    else if (MultiLanguage.g_szCountryName.CompareTo("Spanish") == 0)
                    {
                        ResetBtn.Margin = new System.Windows.Thickness(ResetBtn.Margin.Left - 292, ResetBtn.Margin.Top, ResetBtn.Margin.Right, ResetBtn.Margin.Bottom);
                        ResetText.Margin = new System.Windows.Thickness(ResetText.Margin.Left - 150, ResetText.Margin.Top, ResetText.Margin.Right, ResetText.Margin.Bottom);
                    }
                    else if (MultiLanguage.g_szCountryName.CompareTo("Italian") == 0)
                    {
                        WarningSecond.Margin = new System.Windows.Thickness(WarningSecond.Margin.Left, WarningSecond.Margin.Top - 15, WarningSecond.Margin.Right, WarningSecond.Margin.Bottom);
                        ResetBtn.Margin = new System.Windows.Thickness(ResetBtn.Margin.Left - 65, ResetBtn.Margin.Top, ResetBtn.Margin.Right, ResetBtn.Margin.Bottom);
                        ResetText.Margin = new System.Windows.Thickness(ResetText.Margin.Left - 35, ResetText.Margin.Top, ResetText.Margin.Right, ResetText.Margin.Bottom);
                    }
                    else if (MultiLanguage.g_szCountryName.CompareTo("Russian") == 0)
                    {
                        WarningSecond.Margin = new System.Windows.Thickness(WarningSecond.Margin.Left, WarningSecond.Margin.Top + 10, WarningSecond.Margin.Right, WarningSecond.Margin.Bottom);
                        ResetBtn.Margin = new System.Windows.Thickness(ResetBtn.Margin.Left - 270, ResetBtn.Margin.Top, ResetBtn.Margin.Right, ResetBtn.Margin.Bottom);
                        ResetText.Margin = new System.Windows.Thickness(ResetText.Margin.Left - 140, ResetText.Margin.Top, ResetText.Margin.Right, ResetText.Margin.Bottom);
                    }
                    else if (MultiLanguage.g_szCountryName.CompareTo("Japanese") == 0)
                    {
                        WarningSecond.Margin = new System.Windows.Thickness(WarningSecond.Margin.Left, WarningSecond.Margin.Top - 15, WarningSecond.Margin.Right, WarningSecond.Margin.Bottom);
                    }
                    else if (MultiLanguage.g_szCountryName.CompareTo("Portuguese") == 0)
                    {
                        WarningSecond.Margin = new System.Windows.Thickness(WarningSecond.Margin.Left, WarningSecond.Margin.Top + 10, WarningSecond.Margin.Right, WarningSecond.Margin.Bottom);
                        ResetBtn.Margin = new System.Windows.Thickness(ResetBtn.Margin.Left - 55, ResetBtn.Margin.Top, ResetBtn.Margin.Right, ResetBtn.Margin.Bottom);
                        ResetText.Margin = new System.Windows.Thickness(ResetText.Margin.Left - 30, ResetText.Margin.Top, ResetText.Margin.Right, ResetText.Margin.Bottom);
                    }

                }

                // GetPrivateProfileInt yields the default 0 when the key or file is missing; a
                // stored -1 is also mapped to mode 0.
                Int32 nMode = (Int32)CommonFunction.GetPrivateProfileInt("System", "Current OC Status", 0, m_strConfigPath);
                if (nMode != -1)
                {
                    m_nCurrentMode = nMode;
                }
                else
                {
                    m_nCurrentMode = 0;
                }

                // Clearing this lets the first timer tick of this showing load and apply the
                // stored values again.
                m_bSetDefault = false;

                // Texts are translated each time the window is shown, from the language setting
                // MultiLanguage holds at that moment.
                WarningTitle.Text = MultiLanguage.Translate("Disclaimer:");
                WarningFirst.Text = MultiLanguage.Translate("You will enable to change parameters about clock frequency, voltage and/or other GPU overclocking options, it may has the risk of harming your hardware.");
                WarningSecond.Text = MultiLanguage.Translate("BRIVERIA should not be accountable for any direct or indirect damages resulting from manual overclocking options or using any third party software.");
                ResetText.Text = MultiLanguage.Translate("Reset to default");

                ApplyBtn.Content = MultiLanguage.Translate("Apply");
                CancelBtn.Content = MultiLanguage.Translate("Close");
                RejectBtn.Content = MultiLanguage.Translate("No");
                AcceptBtn.Content = MultiLanguage.Translate("Yes");

                // Each window has its own worker, so its completed handler writes the static
                // current values onto this window's sliders only.
                m_bgWorker_MainThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);

                // Apply stays disabled until a slider's ValueChanged enables it.
                ApplyBtn.IsEnabled = false;

                Logger.log_info("Finish loading setting", "GPU OVERCLOCK", "CloseBtn_Click()");
            }
            catch (System.Exception ex)
            {
                Logger.log_error(ex.Message, 0, ex.Source, "Init_Setting_UI()");
            }
        }
        /// <summary>
        /// Once the timer is running, this fires every second. After the one-time load it rereads
        /// the ini mode. If the mode is not -1 and differs from m_nCurrentMode, it switches to it
        /// and repeats the read, slider refresh and write for the new mode. A change from 0 to 1
        /// therefore triggers one reload, and later ticks see no difference.
        /// </summary>
        private void Timer_SettingDlg_Tick(object sender, EventArgs e)
        {
            try
            {
                // The mode passed to GPU_Get and GPU_Set is the one read in Init_Setting_UI, so
                // this first tick reads the stored values for that mode, starts the worker that
                // copies them onto the sliders, then writes the same values back. m_bSetDefault
                // keeps this to once per showing, because Init_Setting_UI clears it.
                if (m_bInitialize && !m_bSetDefault)
                {
                    m_bSetDefault = true;

                    GPU_Get(m_nCurrentMode, ref m_nCurrentGPUOffset, ref m_nCurrentMemoryOffset, ref m_nCurrentVoltageOffset, ref m_nCurrentFanTarget, ref m_nCurrentPowerTarget);
                    // RunWorkerAsync throws InvalidOperationException while the worker is still
                    // busy; the catch below logs it, and the GPU_Set after it is skipped for that
                    // tick.
                    m_bgWorker_MainThread.RunWorkerAsync();
                    GPU_Set(m_nCurrentMode, m_nCurrentGPUOffset, m_nCurrentMemoryOffset, m_nCurrentVoltageOffset, m_nCurrentFanTarget, m_nCurrentPowerTarget);
                }

                Int32 nNewMode = (Int32)CommonFunction.GetPrivateProfileInt("System", "Current OC Status", 0, m_strConfigPath );
                if ((nNewMode != -1)&& (m_nCurrentMode != nNewMode))
                {
                    m_nCurrentMode = nNewMode;

                    GPU_Get(m_nCurrentMode, ref m_nCurrentGPUOffset, ref m_nCurrentMemoryOffset, ref m_nCurrentVoltageOffset, ref m_nCurrentFanTarget, ref m_nCurrentPowerTarget);
                    // Same sequence as the first-tick load, now for the newly stored mode.
                    m_bgWorker_MainThread.RunWorkerAsync();
                    GPU_Set(m_nCurrentMode, m_nCurrentGPUOffset, m_nCurrentMemoryOffset, m_nCurrentVoltageOffset, m_nCurrentFanTarget, m_nCurrentPowerTarget);
                }
            }
            catch (System.Exception ex)
            {
                Logger.log_error(ex.Message, 0, ex.Source, "TimerRatio_SettingDlg_Tick()");
            }
        }
        /// <summary>
        /// Runs on the UI thread that called RunWorkerAsync. Setting each slider raises
        /// ValueChanged, which enables Apply, so Apply is disabled after the values are in place,
        /// leaving it off until the user moves a slider.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.Slider_Calibrate_GPU.Value = m_nCurrentGPUOffset;
                this.Slider_Calibrate_Memory.Value = m_nCurrentMemoryOffset;
                this.Slider_Calibrate_Fan.Value = m_nCurrentFanTarget;
                this.Slider_Calibrate_Power.Value = m_nCurrentPowerTarget;

                ApplyBtn.IsEnabled = false;
            }
            catch (System.Exception ex)
            {
                Logger.log_error(ex.Message, 0, ex.Source, "bgWorker_RunWorkerCompleted()");
            }
        }
        /// <summary>
        /// Synchronous read and slider refresh, used by AcceptBtn_Click. It does nothing until the
        /// range thread has set m_bInitialize, which the preceding Join guarantees there.
        /// </summary>
        private void GetGraphicInfo()
        {
            try
            {
                if (m_bInitialize)
                {
                    GPU_Get(m_nCurrentMode, ref m_nCurrentGPUOffset, ref m_nCurrentMemoryOffset, ref m_nCurrentVoltageOffset, ref m_nCurrentFanTarget, ref m_nCurrentPowerTarget);

                    this.Slider_Calibrate_GPU.Value = m_nCurrentGPUOffset;
                    this.Slider_Calibrate_Memory.Value = m_nCurrentMemoryOffset;
                    this.Slider_Calibrate_Fan.Value = m_nCurrentFanTarget;
                    this.Slider_Calibrate_Power.Value = m_nCurrentPowerTarget;

                }

            }
            catch (System.Exception ex)
            {
                Logger.log_error(ex.Message, 0, ex.Source, "GetGraphicInfo()");
            }
        }

        #region Btn_Event
        /// <summary>
        /// Stops the timer first so no tick reads or writes GPU values while the window is hidden,
        /// then hides both panels and the window and removes the owner's mask.
        /// </summary>
        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                m_TimerGetGPUInfo.Enabled = false;

                BeforeEnter.Visibility = System.Windows.Visibility.Collapsed;
                MainFunction.Visibility = System.Windows.Visibility.Collapsed;
                this.Visibility = System.Windows.Visibility.Collapsed;
                CommonFunction.SetMask(false, 0, 0);

                this.Visibility = System.Windows.Visibility.Collapsed;

            }
            catch (System.Exception ex)
            {
                Logger.log_error(ex.Message, 0, ex.Source, "CloseBtn_Click()");
            }
        }
        /// <summary>
        /// Slider values are doubles, and the casts truncate toward zero, so 12.7 is sent as 12.
        /// The voltage offset is not editable here and goes back as last read for the mode.
        /// </summary>
        private void ApplyBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                m_nCurrentGPUOffset = (Int32)Slider_Calibrate_GPU.Value;
                m_nCurrentMemoryOffset = (Int32)Slider_Calibrate_Memory.Value;
                m_nCurrentFanTarget = (Int32)Slider_Calibrate_Fan.Value;
                m_nCurrentPowerTarget = (Int32)Slider_Calibrate_Power.Value;

                // Writes to the mode read from the ini file; if a tick later finds a different
                // stored mode, it replaces these values with that mode's.
                GPU_Set(m_nCurrentMode, m_nCurrentGPUOffset, m_nCurrentMemoryOffset, m_nCurrentVoltageOffset, m_nCurrentFanTarget, m_nCurrentPowerTarget);

                ApplyBtn.IsEnabled = false;

            }
            catch (System.Exception ex)
            {
                Logger.log_error(ex.Message, 0, ex.Source, "ApplyBtn_Click()");
            }
        }
        /// <summary>
        /// Restores the helper's defaults for the current mode, then reads them back so the sliders
        /// show what the helper now reports rather than assumed values.
        /// </summary>
        private void ResetBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GPU_Set_Default(m_nCurrentMode);

                GPU_Get(m_nCurrentMode, ref m_nCurrentGPUOffset, ref m_nCurrentMemoryOffset, ref m_nCurrentVoltageOffset, ref m_nCurrentFanTarget, ref m_nCurrentPowerTarget);

                Slider_Calibrate_GPU.Value = m_nCurrentGPUOffset;
                Slider_Calibrate_Memory.Value = m_nCurrentMemoryOffset;
                Slider_Calibrate_Fan.Value = m_nCurrentFanTarget;
                Slider_Calibrate_Power.Value = m_nCurrentPowerTarget;

                // The slider updates above raised ValueChanged and enabled Apply; the values on
                // screen already match the hardware, so it is turned off again.
                ApplyBtn.IsEnabled = false;
            }
            catch (System.Exception ex)
            {
                Logger.log_error(ex.Message, 0, ex.Source, "ResetBtn_Click()");
            }
        }
        /// <summary>
        /// Mirrors the moved slider's value into its text block and enables Apply. It also fires
        /// for programmatic changes, so callers that set sliders disable Apply afterwards.
        /// </summary>
        private void Slider_Calibrate_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (sender == Slider_Calibrate_GPU)
                {
                    // ValueChanged can fire while InitializeComponent is still applying XAML
                    // values, before the text block field has been assigned.
                    if (Slider_Value_GPU != null)
                    {
                        Slider_Value_GPU.Text = Slider_Calibrate_GPU.Value.ToString();
                        ApplyBtn.IsEnabled = true;
                    }
                }
                else if (sender == Slider_Calibrate_Memory)
                {
                    if (Slider_Value_Memory != null)
                    {
                        Slider_Value_Memory.Text = Slider_Calibrate_Memory.Value.ToString();
                        ApplyBtn.IsEnabled = true;
                    }
                }
                else if (sender == Slider_Calibrate_Power)
                {
                    if (Slider_Value_Power != null)
                    {
                        Slider_Value_Power.Text = Slider_Calibrate_Power.Value.ToString();
                        ApplyBtn.IsEnabled = true;
                    }
                }
                else if (sender == Slider_Calibrate_Fan)
                {
                    if (Slider_Value_Fan != null)
                    {
                        Slider_Value_Fan.Text = Slider_Calibrate_Fan.Value.ToString();
                        ApplyBtn.IsEnabled = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.log_error(ex.Message, 0, ex.Source, "Slider_Calibrate_ValueChanged()");
            }
        }
        /// <summary>
        /// Join blocks the UI thread until the range read returns, and only then are the range
        /// fields and m_bInitialize final; on later showings the thread has already ended and Join
        /// returns at once.
        /// </summary>
        private void AcceptBtn_Click(object sender, RoutedEventArgs e)
        {
            m_trdGetOCRange?.Join();
            Slider_MinText_GPU.Text = m_nGPUOffsetMin.ToString();
            Slider_MaxText_GPU.Text = m_nGPUOffsetMax.ToString();
            Slider_MinText_Memory.Text = m_nMemoryOffsetMin.ToString();
            Slider_MaxText_Memory.Text = m_nMemoryOffsetMax.ToString();
            Slider_MinText_Power.Text = m_nPowerTargetMin.ToString();
            Slider_MaxText_Power.Text = m_nPowerTargetMax.ToString();
            Slider_MinText_Fan.Text = m_nFanTargetMin.ToString();
            Slider_MaxText_Fan.Text = m_nFanTargetMax.ToString();

            // Bounds are set before GetGraphicInfo assigns values, because a Slider clamps Value
            // to its current range. With a range of -200 to 200 and a stored offset of -50,
            // assigning the value under the default 0 to 100 bounds would show 0.
            Slider_Calibrate_GPU.Minimum = m_nGPUOffsetMin;
            Slider_Calibrate_GPU.Maximum = m_nGPUOffsetMax;
            Slider_Calibrate_Memory.Minimum = m_nMemoryOffsetMin;
            Slider_Calibrate_Memory.Maximum = m_nMemoryOffsetMax;
            Slider_Calibrate_Power.Minimum = m_nPowerTargetMin;
            Slider_Calibrate_Power.Maximum = m_nPowerTargetMax;
            Slider_Calibrate_Fan.Minimum = m_nFanTargetMin;
            Slider_Calibrate_Fan.Maximum = m_nFanTargetMax;

            GetGraphicInfo();
            // Polls once per second; the first tick performs the one-time load of stored values
            // for the current mode.
            m_TimerGetGPUInfo.Interval = 1000;
            // Each window has its own timer, which CloseBtn_Click stops.
            m_TimerGetGPUInfo.Tick += new EventHandler(Timer_SettingDlg_Tick);
            m_TimerGetGPUInfo.Enabled = true;

            // Switches from the disclaimer to the sliders only after ranges, values and the timer
            // are ready.
            BeforeEnter.Visibility = System.Windows.Visibility.Collapsed;
            MainFunction.Visibility = System.Windows.Visibility.Visible;
        }
        #endregion
    }
}
