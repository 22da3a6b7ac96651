/*
 * Hosts an AuraMainPage inside a WPF user control and exposes it to a host program through a
 * command interface. The constructor reads the mainboard product name over WMI and asks a WMI
 * device for the machine generation. A fixed product-name table can override that generation, and
 * the result decides which AuraMainPage variant is built and added to the main panel. The host
 * then drives the control through Command, which dispatches init, show, hide, uninit and scale
 * requests, and through WndProc, which picks up the OC status broadcast. Results are shared
 * through static AuraHelper fields, and the visibility and size setters persist to AppSetup.ini
 * beside the assembly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using AURA.AURA_Model;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Management;
using System.Runtime.InteropServices;
using System.IO.Ports;

namespace AURA
{
    /// <summary>
    /// AppUserControl.xaml 的互動邏輯
    /// </summary>
    public partial class AppUserControl : UserControl
    {
        /// <summary>
        /// Page chosen by the constructor from the machine generation. It stays null when the
        /// generation is unlisted or an exception occurs before assignment, which later makes
        /// InitApp return false.
        /// </summary>
        private UserControl AuraUserControl;

        /// <summary>
        /// Backing fields for AppShow, AppWidth and AppHeight. The constructor sets them directly,
        /// so startup writes nothing to the INI file.
        /// </summary>
        private bool m_appShow;
        private double m_appWidth;
        private double m_appHeight;
        /// <summary>
        /// Set by InitApp and cleared by UninitApp. It only decides whether those two calls do any
        /// work, and no other command checks it.
        /// </summary>
        private bool m_isInitialized;

        #region Power setting func
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.U4)]
        static extern uint GetPrivateProfileInt(
           [MarshalAs(UnmanagedType.LPTStr)] string section,
           [MarshalAs(UnmanagedType.LPTStr)] string key,
           [MarshalAs(UnmanagedType.I4)] int defaultValue,
           [MarshalAs(UnmanagedType.LPTStr)] string filePath);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.U4)]
        static extern uint GetPrivateProfileString(
        [MarshalAs(UnmanagedType.LPTStr)] string section,
        [MarshalAs(UnmanagedType.LPTStr)] string key,
        [MarshalAs(UnmanagedType.LPTStr)] string defaultValue,
        [MarshalAs(UnmanagedType.LPTStr)] System.Text.StringBuilder returnValue,
        [MarshalAs(UnmanagedType.U4)] uint size,
        [MarshalAs(UnmanagedType.LPTStr)] string filePath);

        /// <summary>
        /// Used by the three property setters to write one key into AppSetup.ini. They never check
        /// its Boolean result.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern Boolean WritePrivateProfileString(
            string section,
            string key,
            string value,
            string iniFilePath);
        #endregion

        #region OC status update
        [DllImport("user32.dll")]
        static extern uint RegisterWindowMessage(string lpMsgString);
        #endregion

        #region GetProductName
        /// <summary>
        /// Get Mainboard Product Name
        /// </summary>
        /// <returns>Mainboard Product Name</returns> 
        private string GetProductName()
        {
            // Stays empty if the query throws or returns no instances. Because every exception is
            // swallowed, callers get an empty name rather than an error.
            string strProductName = "";
            try
            {
                ManagementClass mc = new ManagementClass("Win32_BaseBoard");

                // With several baseboard instances the last one wins. A null Product gives "N/A",
                // which matches no key in ProductDic.
                foreach (ManagementObject mo in mc.GetInstances())
                {
                    strProductName = (mo["Product"] == null) ? "N/A" : mo["Product"].ToString();
                }
            }
            catch (Exception)
            { }

            return strProductName;
        }
        /// <summary>
        /// Exact, case-sensitive product names whose value replaces the generation reported by WMI.
        /// Each value then goes through the constructor's switch like a WMI result.
        /// </summary>
        Dictionary<string, UInt32> ProductDic = new Dictionary<string, UInt32>() {
            { "GL12CM", 18},
            { "GL12CP", 9},
            { "G21CN", 20},
        };
        #endregion

        public AppUserControl()
        {
            InitializeComponent();
            string ProductName = GetProductName();

            m_appShow = false;
            m_appWidth = 0;
            m_appHeight = 0;
            m_isInitialized = false;
            Visibility = System.Windows.Visibility.Visible;
            try
            {
                AuraCommonFunction.AsWMI_Open();
                // Fills AuraHelper.SupportMachine with the value that selects the page below.
                // CheckByProductName must run after this call, or the WMI result would overwrite
                // its override.
                AuraCommonFunction.AsWMI_GetDeviceStatus(0xC00F0000, ref AuraHelper.SupportMachine);

                #region GetProductName
                CheckByProductName(ProductName);
                #endregion

                string logPath = AppDomain.CurrentDomain.BaseDirectory + @"AURA\";
                Logger.init("LogFile", logPath, 250, 500);
                Logger.enable(7);

                switch (AuraHelper.SupportMachine)
                {
                    case (byte)GEN.Gen_G11:
                        AuraUserControl = new AuraMainPage("G11");
                        break;
                    case (byte)GEN.Gen_G12:
                        // Only G12 boards other than GT51 are rewritten to GL12CX. Later readers
                        // of SupportMachine see GL12CX while the G12 page is shown, and GT51 keeps
                        // Gen_G12. Here the rewrite follows page construction, so the page
                        // constructor still sees Gen_G12.
                        if (ProductName != "GT51")
                        {
                            AuraUserControl = new AuraMainPage("G12");
                            AuraHelper.SupportMachine = (byte)GEN.Gen_GL12CX;
                        }
                        else
                        {
                            AuraUserControl = new AuraMainPage("GT51");
                        }
                        break;
                    case (byte)GEN.Gen_GD31:
                        AuraUserControl = new AuraMainPage("G31");
                        break;
                    case (byte)GEN.Gen_G20:
                        AuraUserControl = new AuraMainPage("G20");
                        break;
                    case (byte)GEN.Gen_GD30:
                        AuraUserControl = new AuraMainPage("GD30");
                        break;
                    case (byte)GEN.Gen_GL12CP:
                        AuraUserControl = new AuraMainPage("GL12CP");
                        break;
                    case (byte)GEN.Gen_GL12CX:
                        AuraUserControl = new AuraMainPage("G12");
                        break;
                    case (byte)GEN.Gen_G21:
                        // G21 also reports GL12CX to the rest of the program but keeps its own
                        // page. The rewrite comes before the page is built, so anything reading
                        // SupportMachine from the page constructor onward sees GL12CX.
                        AuraHelper.SupportMachine = (byte)GEN.Gen_GL12CX;
                        AuraUserControl = new AuraMainPage("G21");
                        break;
                    default:
                        // For an unlisted generation no page is created and AuraUserControl stays
                        // null. Anything thrown from here on is logged by the surrounding catch,
                        // and InitApp then fails.
                        Logger.log_info("0x" + string.Format("{0:X}", AuraHelper.SupportMachine), "WMI error", "0xC00F0000");
                        break;
                }
                main.Children.Add(AuraUserControl);
            }
            catch (Exception ex)
            {
                Logger.log_error(ex.Message, 0, ex.Source, "AppUserControl()");
            }
        }

        /// <summary>
        /// Compares the name against every key. Keys are unique, so at most one matches, and no
        /// match leaves the WMI generation in place. An empty name from a failed query matches
        /// nothing.
        /// </summary>
        private void CheckByProductName(string name)
        {
            foreach (var pair in ProductDic)
            {
                if (name == pair.Key)
                {
                    AuraHelper.SupportMachine = pair.Value;
                }
            }
        }

        #region Function about DLL interface

        /// <summary>
        /// Input value may consits of initialize scale and show OCControl information, more details reference Doc
        /// </summary>
        public bool Command(UInt32 commandId, Object data1 = null, Object data2 = null)
        {
            // Unknown command ids return false with no side effects. data1 and data2 are passed on
            // unchecked, and each handler does its own casting.
            switch (commandId)
            {
                case Constants.CMD_INIT_APP:
                    return InitApp(data1, data2);
                case Constants.CMD_SHOW_APP:
                    return ShowApp(data1);
                case Constants.CMD_HIDE_APP:
                    return HideApp(data1);
                case Constants.CMD_UNINIT_APP:
                    return UninitApp(data1);
                case Constants.CMD_SET_SCALE:
                    return SetScale(data1, data2);
                default:
                    return false;
            }
        }

        public bool WndProc(UInt32 msg, UIntPtr wParam, IntPtr lParam)
        {
            // Any other message is ignored, and the method returns true in every case.
            if (CommonFunction.g_uOCStatus_BroadcastMsgID() == msg)
            {
                try
                {
                    // In a 64-bit process, ToInt32 throws OverflowException when lParam exceeds
                    // the int range. That exception is swallowed and OC_Status keeps its previous
                    // value.
                    AuraHelper.OC_Status = lParam.ToInt32();
                }
                catch (Exception)
                { }
            }
            return true;
        }

        protected bool InitApp(Object data1, Object data2)
        {
            try
            {
                // The DPI factor is stored before the initialized check, so a repeated init still
                // updates it. data1 must be a boxed double; a boxed int fails the unboxing and the
                // call returns false. Without a page, the constructor failed, and so does init.
                AuraHelper.dDpiFactor = (double)data1;
                if (AuraUserControl == null)
                {
                    return false;
                }
                if (m_isInitialized == true)
                {
                    //Already initialized
                    return true;
                }
                //Need initialize
                m_isInitialized = true;
                return true;
            }
            catch (Exception)
            { }
            return false;
        }
        protected bool ShowApp(Object data)
        {
            try
            {
                // The constructor already sets Visible, so a show before any hide returns here. It
                // then neither sets AppShow nor writes Show to the INI file.
                if (Visibility == System.Windows.Visibility.Visible)
                    return true;
                // The converted value is discarded. This line only makes the method return false
                // when data cannot convert to UInt32, such as a non-numeric string, while null
                // converts to 0 and passes.
                Convert.ToUInt32(data);
                Visibility = System.Windows.Visibility.Visible;
                AppShow = true;
                return true;
            }
            catch (Exception)
            { }
            return false;
        }
        protected bool HideApp(Object data)
        {
            try
            {
                // Unlike ShowApp, there is no state check: every hide collapses the control and
                // rewrites Show=0, and data is ignored.
                Visibility = System.Windows.Visibility.Collapsed;
                AppShow = false;
                return true;
            }
            catch (Exception)
            { }
            return false;
        }

        protected bool UninitApp(Object data)
        {
            try
            {
                if (m_isInitialized == false)
                {
                    //Already uninitialized
                    return true;
                }
                // Only collapses the control. AppShow and the INI file are left alone and the page
                // stays in the panel, so a later InitApp succeeds again without rebuilding it.
                Visibility = System.Windows.Visibility.Collapsed;
                m_isInitialized = false;
                return true;
            }
            catch (Exception)
            { }
            return false;
        }

        protected bool SetScale(Object data1, Object data2)
        {
            try
            {
                // Both values must be boxed doubles. X is stored before Y is cast, so
                // SetScale(1.5, 2) sets dScaleX to 1.5, then fails unboxing the int 2 and returns
                // false with X already changed.
                AuraHelper.dScaleX = (double)data1;
                AuraHelper.dScaleY = (double)data2;
                return true;
            }
            catch (Exception)
            { }
            return false;
        }
        #endregion

        public Boolean AppShow
        {
            set
            {
                m_appShow = value;
                // The path is rebuilt on each set from the executing assembly's folder, not the
                // application base directory. The field is set first, so the getter shows the new
                // value even if the write fails.
                string inipath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + "AppSetup.ini";

                string showStr = (m_appShow == true) ? "1" : "0";
                WritePrivateProfileString("Setup", "Show", showStr, inipath);
            }
            get
            {
                return m_appShow;
            }
        }

        public Double AppWidth
        {
            set
            {
                m_appWidth = value;
                string inipath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + "AppSetup.ini";

                // ToString uses the current culture, so under a comma-decimal culture 1.5 is
                // written as "1,5".
                string widthStr = m_appWidth.ToString();
                WritePrivateProfileString("Setup", "Width", widthStr, inipath);
            }
            get
            {
                return m_appWidth;
            }
        }
        public Double AppHeight
        {
            set
            {
                m_appHeight = value;
                string inipath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + "AppSetup.ini";

                // Uses the same culture-dependent formatting as AppWidth, written to key Height in
                // section Setup.
                string heightStr = m_appHeight.ToString();
                WritePrivateProfileString("Setup", "Height", heightStr, inipath);
            }
            get
            {
                return m_appHeight;
            }
        }
    }
}
