/*
 * A WPF panel, hosted by a setup tool, that shows live fan speeds read from an INI file. The host
 * drives it through Command, which routes init, show, hide, uninit and scale requests. InitApp and
 * SetScale store the DPI factor and scale values that Button_Click later passes to the settings
 * window. The constructor loads the language, starts the helper call on a background thread, reads
 * the fan count and calls Init_Fan_Count, which picks a two-, four- or six-fan layout, fills in
 * the titles and hooks up a one-second timer. Each tick rereads the per-fan Current values and
 * writes them into the labels of the chosen layout.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Forms = System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace FanControl
{
    /// <summary>
    /// AppUserControl.xaml 的互動邏輯
    /// </summary>
    /// 
    public partial class AppUserControl : UserControl
    {
        // 一般屬性參數字串宣告
        private Timer m_TimerGetSpeed = new Forms.Timer();
        /// <summary>
        /// Every path is built from the folder of the entry executable, not the current directory,
        /// so the logger folder under Fan Control resolves the same way wherever the process was
        /// started from.
        /// </summary>
        private static string m_strRootPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);     // Get Assembly root path for path generating
        private static string m_strGadgetPath = m_strRootPath + @"\Fan Control\";
        private static string m_strAEGISHelperPath = m_strRootPath + @"\AEGIS_III_SysModeHelper.dll";
        /// <summary>
        /// This per-user INI under LocalApplicationData is the only data source; the System, Speed
        /// and Speed-N sections read below all come from it.
        /// </summary>
        private static string m_strConfigPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\BRIVERIA\AEGIS III\System.ini";

        private static bool m_bSupportGPUFan = false;
        /// <summary>
        /// Set once during construction from the Speed Count key. This value, not the live count,
        /// decides which layout the tick handler updates.
        /// </summary>
        private static uint m_uFanCount = 0;
        /// <summary>
        /// Buffer size, in characters, for INI string reads; the API truncates longer names to fit.
        /// </summary>
        private static uint m_uMAX_PATH = 260;
        /// <summary>
        /// Shared per-fan text, one slot per label in the six-fan layout. Slots past the configured
        /// count stay null, which shows as empty text.
        /// </summary>
        private static string[] m_strSpeedArray = new string[6];

        private static SettingWindow m_WndSetting = null;
        private double dScaleX = 1;
        private double dScaleY = 1;
        private double dDpiFactor = 1;
        //*************************************************************************************

        [DllImport("AEGIS_III_SysModeHelper.dll", CharSet = CharSet.Unicode)]
        public static extern bool OC_Support_ForFAN();

        #region interface for Main setup tool to call
        /// <summary>
        /// Returns the handler's result, or false for any command id not listed here.
        /// </summary>
        public bool Command(uint commandId, object data1 = null, object data2 = null)
        {
            switch (commandId)
            {
                case Constants.CMD_INIT_APP:
                    return InitApp(data1);
                case Constants.CMD_SHOW_APP:
                    return ShowApp(data1);
                case Constants.CMD_HIDE_APP:
                    return HideApp(data1);
                case Constants.CMD_UNINIT_APP:
                    return UninitApp(data1);
                case Constants.CMD_SET_SCALE:
                    return SetScale(data1, data2);
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Handles no message and reports true for every one.
        /// </summary>
        public bool WndProc(uint msg, UIntPtr wParam, IntPtr lParam)
        {
            return true;
        }

        protected bool InitApp(object data1)
        {
            try
            {
                // Unboxing needs a boxed double. Passing an int or null throws, the catch returns
                // false and the previous factor stays in place.
                dDpiFactor = (double)data1;
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        protected bool ShowApp(object data)
        {
            try
            {
                Visibility = System.Windows.Visibility.Visible;
                // Showing restarts the polling that HideApp stopped, so the speeds refresh again
                // once the panel is visible.
                m_TimerGetSpeed.Enabled = true;
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        protected bool HideApp(object data)
        {
            try
            {
                // Stopping the timer before collapsing ends the once-a-second INI reads while
                // nothing is on screen.
                m_TimerGetSpeed.Enabled = false;
                Visibility = System.Windows.Visibility.Collapsed;
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        protected bool UninitApp(object data)
        {
            try
            {
                m_TimerGetSpeed.Enabled = false;
                Visibility = System.Windows.Visibility.Collapsed;
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        protected bool SetScale(object data1, object data2)
        {
            try
            {
                // dScaleX is assigned before data2 is unboxed. A bad second argument therefore
                // leaves the X scale updated and the Y scale unchanged, and the method returns
                // false.
                dScaleX = (double)data1;
                dScaleY = (double)data2;
                return true;
            }
            catch (Exception e)
            {
                Logger.log_error(e.Message, 0, e.Source, "SetScale()");
            }
            return false;
        }
        #endregion

        #region initial function
        public AppUserControl()
        {
            try
            {
                // The named layout elements must exist before Init_Gadget_UI writes titles and
                // visibility to them. An exception from either call is logged, and the control is
                // still constructed.
                InitializeComponent();
                Init_Gadget_UI();
            }
            catch (Exception e)
            {
                Logger.log_error(e.Message, 0, e.Source, "AppUserControl");
            }
        }
        #endregion

        #region UI event handler
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the scale and DPI values stored by SetScale and InitApp. If the first
                // window reports it was not created, one more is built, and that second window is
                // shown whatever its status.
                m_WndSetting = new SettingWindow(dScaleX, dScaleY, dDpiFactor);
                if (m_WndSetting.GetCreateStatus() == false)
                {
                    m_WndSetting = new SettingWindow(dScaleX, dScaleY, dDpiFactor);
                }
                // The application's main window is passed as the owner. Afterwards the timer is
                // enabled again so the speeds keep updating.
                m_WndSetting.ShowSetting(System.Windows.Application.Current.MainWindow);
                m_TimerGetSpeed.Enabled = true;
            }
            catch (Exception ex)
            {
                Logger.log_error(ex.Message, 0, ex.Source, "Button_Click()");
            }
        }
        #endregion

        #region Gadget init function
        //  Description:
        //          Init Gadget UI 
        //  Argument
        //          N/A
        // Return Value:
        //          N/A 
        //      
        void Init_Gadget_UI()
        {
            try
            {
                // The language settings must load first because g_szCountryName selects the WPF
                // language tag; any other name keeps the control's default Language.
                MultiLanguage.IniInitial();

                switch (MultiLanguage.g_szCountryName)
                {
                    case "TChinese":
                        Language = System.Windows.Markup.XmlLanguage.GetLanguage("zh-Hant");
                        break;
                    case "SChinese":
                        Language = System.Windows.Markup.XmlLanguage.GetLanguage("zh-Hans");
                        break;
                    case "Japanese":
                        Language = System.Windows.Markup.XmlLanguage.GetLanguage("ja-JP");
                        break;
                    default:
                        break;
                }

                Logger.init("Fan_Control", m_strGadgetPath + @"Logger\");
                Logger.enable(-1);
                // The helper call runs on a background STA thread, so construction does not wait
                // for it. Being a background thread, it does not keep the process alive on exit.
                // Its return value is discarded.
                System.Threading.Thread t1 = new System.Threading.Thread(() => OC_Support_ForFAN());
                t1.SetApartmentState(System.Threading.ApartmentState.STA);
                t1.IsBackground = true;
                t1.Start();

         

                m_uFanCount = 0;
                // GetPrivateProfileInt returns the default 0 when the key is missing, so GPU
                // support is on only when the key holds 1 or more.
                if (CommonFunction.GetPrivateProfileInt("System", "GPU Support", 0, m_strConfigPath) >= 1)
                {
                    m_bSupportGPUFan = true;
                }
                else
                {
                    m_bSupportGPUFan = false;
                }

                // A missing Count leaves m_uFanCount at 0. In that case Init_Fan_Count sets up no
                // layout and no timer handler.
                uint nFanCount = CommonFunction.GetPrivateProfileInt("Speed", "Count", 0, m_strConfigPath);
                m_uFanCount += nFanCount;

                {
                    Init_Fan_Count();
                }
            }
            catch (Exception e)
            {
                Logger.log_error(e.Message, 0, e.Source, "Init_Gadget_UI()");
            }
        }

        private void Init_Fan_Count()
        {
            try
            {
                // Layout by count: 1–2 uses TwoFan, 3–4 uses FourFan, and 5 or more uses SixFan.
                // An odd count hides the last slot; for example, a count of 3 shows FourFan with
                // the fourth title, speed and graphic collapsed.
                if (m_uFanCount >= 1)
                {

                    // A Forms.Timer raises Tick on the thread that created it, here the UI thread,
                    // so the handler can set WPF text directly.
                    m_TimerGetSpeed.Interval = 1000;
                    // Windows Timer (Forms.Timer)
                    m_TimerGetSpeed.Tick += new EventHandler(TimerRatio_Tick);
                    m_TimerGetSpeed.Enabled = true;

                    string[] strFanName = new string[6];
                    uint nFanCount = CommonFunction.GetPrivateProfileInt("Speed", "Count", 0, m_strConfigPath);
                    StringBuilder strSpeed = new StringBuilder((int)m_uMAX_PATH);
                    for (uint i = 0; i < nFanCount; i++)
                    {
                        CommonFunction.GetPrivateProfileString("Speed-" + i.ToString(), "Name", "Fan", strSpeed, m_uMAX_PATH, m_strConfigPath);
                        // Both Replace calls are case-sensitive. A name of "FAN 2" becomes "2" and
                        // later "[ 2 ]", while the default "Fan" used for a missing key stays as
                        // it is.
                        strFanName[i] = strSpeed.ToString().Replace("FAN", "").Replace(" ", string.Empty);
                    }

                    if (m_uFanCount <= 2)
                    {
                        TwoFan_Fan1_Title.Text = "[ " + strFanName[0] + " ]";
                        TwoFan_Fan2_Title.Text = "[ " + strFanName[1] + " ]";
                        if (m_uFanCount == 1)
                        {
                            TwoFan_Fan2_Title.Visibility = Visibility.Collapsed;
                            TwoFan_Fan2_Des.Visibility = Visibility.Collapsed;
                            TwoFan_Fan2.Visibility = Visibility.Collapsed;
                        }
                        TwoFan.Visibility = Visibility.Visible;
                    }
                    else if (m_uFanCount <= 4)
                    {
                        FourFan_Fan1_Title.Text = "[ " + strFanName[0] + " ]";
                        FourFan_Fan2_Title.Text = "[ " + strFanName[1] + " ]";
                        FourFan_Fan3_Title.Text = "[ " + strFanName[2] + " ]";
                        FourFan_Fan4_Title.Text = "[ " + strFanName[3] + " ]";
                        if (m_uFanCount == 3)
                        {
                            FourFan_Fan4_Title.Visibility = Visibility.Collapsed;
                            FourFan_Fan4_Des.Visibility = Visibility.Collapsed;
                            FourFan_Fan4.Visibility = Visibility.Collapsed;
                        }
                        FourFan.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        SixFan_Fan1_Title.Text = "[ " + strFanName[0] + " ]";
                        SixFan_Fan2_Title.Text = "[ " + strFanName[1] + " ]";
                        SixFan_Fan3_Title.Text = "[ " + strFanName[2] + " ]";
                        SixFan_Fan4_Title.Text = "[ " + strFanName[3] + " ]";
                        SixFan_Fan5_Title.Text = "[ " + strFanName[4] + " ]";
                        SixFan_Fan6_Title.Text = "[ " + strFanName[5] + " ]";
                        if (m_uFanCount == 5)
                        {
                            SixFan_Fan6_Title.Visibility = Visibility.Collapsed;
                            SixFan_Fan6_Des.Visibility = Visibility.Collapsed;
                            SixFan_Fan6.Visibility = Visibility.Collapsed;
                        }
                        SixFan.Visibility = Visibility.Visible;
                    }
                }

            }
            catch (Exception e1)
            {
                Logger.log_error(e1.Message, 0, e1.Source, "Init_Fan_Count()");
            }
        }

        /// <summary>
        /// Rereads Count and each fan's Current value on every tick. A missing Current reads as
        /// 500. A stored negative comes back as a large unsigned value, turns negative again after
        /// the int cast, and is clamped to 0. For example, Current=1200 gives "1200 RPM".
        /// </summary>
        private void TimerRatio_Tick(object sender, EventArgs e)
        {
            try
            {
                uint nFanCount = CommonFunction.GetPrivateProfileInt("Speed", "Count", 0, m_strConfigPath);
                int nFANCur = 0;
                for (uint i = 0; i < nFanCount; i++)
                {
                    nFANCur = (int)CommonFunction.GetPrivateProfileInt("Speed-" + i.ToString(), "Current", 500, m_strConfigPath);
                    if (nFANCur < 0)
                        nFANCur = 0;
                    m_strSpeedArray[i] = (nFANCur.ToString() + " RPM");
                }
                // Branches on the m_uFanCount set during construction, which matches the layout
                // Init_Fan_Count made visible, even if Count in the file has changed since.
                if (m_uFanCount <= 2)
                {
                    TwoFan_Fan1_Des.Text = m_strSpeedArray[0];
                    TwoFan_Fan2_Des.Text = m_strSpeedArray[1];
                }
                else if (m_uFanCount <= 4)
                {
                    FourFan_Fan1_Des.Text = m_strSpeedArray[0];
                    FourFan_Fan2_Des.Text = m_strSpeedArray[1];
                    FourFan_Fan3_Des.Text = m_strSpeedArray[2];
                    FourFan_Fan4_Des.Text = m_strSpeedArray[3];
                }
                else
                {
                    SixFan_Fan1_Des.Text = m_strSpeedArray[0];
                    SixFan_Fan2_Des.Text = m_strSpeedArray[1];
                    SixFan_Fan3_Des.Text = m_strSpeedArray[2];
                    SixFan_Fan4_Des.Text = m_strSpeedArray[3];
                    SixFan_Fan5_Des.Text = m_strSpeedArray[4];
                    SixFan_Fan6_Des.Text = m_strSpeedArray[5];
                }
              
            }
            catch (Exception e1)
            {
                Logger.log_error(e1.Message, 0, e1.Source, "TimerRatio_Tick()");
            }
        }



        #endregion
    }
}
