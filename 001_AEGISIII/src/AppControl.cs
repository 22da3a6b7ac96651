/*
 * Wraps one plug-in app whose main assembly is loaded at run time and driven by reflection.
 * LoadDll loads FolderPath + MainDll, creates the first type with one of three fixed simple names
 * as a WPF UserControl, and looks up its public Command and WndProc methods. InitApp, ShowApp,
 * HideApp, UninitApp and SendScaleData each invoke Command with a numeric code plus two arguments
 * and unbox its bool result as success, while WndProc forwards window messages. Layout and
 * visibility are cached from the app's AppSetup.ini by UpdateAppStatus, and most property setters
 * write the new value straight back to that file. LoadDll has to succeed, directly or through
 * InitApp, before the other commands. Otherwise their reflected calls throw, and the exception is
 * caught, logged and returned as false.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Media.TextFormatting;
using System.Reflection;
using Microsoft.Win32;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace AEGISIII
{
    public class AppControl
    {
        /// <summary>
        /// App directory, expected to end with a backslash because every file path here is plain
        /// concatenation, e.g. FolderPath + "AppSetup.ini"; MainControl.LoadAppInfoByIni appends
        /// the separator when it is missing.
        /// </summary>
        public string FolderPath { get; set; }
        public string BarIcon { get; set; }
        /// <summary>
        /// Compared with GroupControl.Id in MainControl.LoadAppsInfo to choose the group this app
        /// is added to.
        /// </summary>
        public uint GroupId { get; set; }
        public uint Id { get; set; }
        /// <summary>
        /// Sort key used by GroupControl.Add to place the app among its group's apps in ascending
        /// order.
        /// </summary>
        public uint Order { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// File name of the app's assembly, appended to FolderPath by LoadDll.
        /// </summary>
        public string MainDll { get; set; }
        /// <summary>
        /// Instance created by LoadDll; it is the target object of every Command and WndProc
        /// invocation.
        /// </summary>
        public UserControl AppObject { get; set; }
        /// <summary>
        /// Filled by CommonFunction.GetNotifyMatrixWM in the constructor; 0 means that call failed,
        /// which is only logged.
        /// </summary>
        private UInt32 m_notifyMatrixWM;
        /// <summary>
        /// Seeded from the ini "Show" key by UpdateAppStatus and changed by the Show setter,
        /// ShowApp and HideApp, whereas m_isAppShowed changes only in ShowApp and HideApp.
        /// </summary>
        private bool m_show;
        private double m_width;
        private double m_height;
        private double m_posX;
        private double m_posY;
        private int m_zIndex;
        private bool m_hasGadgetMode;
        private bool m_isGadgetMode;
        private double m_gadgetPosX;
        private double m_gadgetPosY;
        private bool m_isDllLoaded;
        private bool m_isAppInitialized;
        private bool m_isAppShowed;
        private int m_nullExceptionCount;
        private DateTime m_utcCreateTime;
        /// <summary>
        /// Public instance method named "Command" on the loaded type, invoked with an object[3] of
        /// code and two code-specific arguments; its return value is unboxed as bool.
        /// </summary>
        protected MethodInfo PfnCommand { get; set; }
        /// <summary>
        /// Public instance method named "WndProc" on the loaded type, invoked with (UInt32 msg,
        /// UIntPtr wParam, IntPtr lParam).
        /// </summary>
        protected MethodInfo PfnWndProc { get; set; }

        /// <summary>
        /// Win32 ini reader; returns defaultValue when the key or the file is missing, so
        /// UpdateAppStatus gets zeros instead of an error.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileInt", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.U4)]
        extern private static uint GetPrivateProfileInt(
            [MarshalAs(UnmanagedType.LPTStr)] string section,
            [MarshalAs(UnmanagedType.LPTStr)] string key,
            [MarshalAs(UnmanagedType.I4)] int defaultValue,
            [MarshalAs(UnmanagedType.LPTStr)] string filePath);

        /// <summary>
        /// Win32 ini reader that copies at most size characters, terminator included, into
        /// returnValue and returns the count copied.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.U4)]
        extern private static uint GetPrivateProfileString(
            [MarshalAs(UnmanagedType.LPTStr)] string section,
            [MarshalAs(UnmanagedType.LPTStr)] string key,
            [MarshalAs(UnmanagedType.LPTStr)] string defaultValue,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder returnValue,
            [MarshalAs(UnmanagedType.U4)] uint size,
            [MarshalAs(UnmanagedType.LPTStr)] string filePath);

        /// <summary>
        /// Win32 ini writer that creates the file, section or key when absent; the setters below
        /// ignore its bool result.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        extern private static bool WritePrivateProfileString(
            string section,
            string key,
            string value,
            string iniFilePath);

        /// <summary>
        /// Leaves everything empty; the caller must fill FolderPath, MainDll and the identity
        /// fields before LoadDll can work.
        /// </summary>
        public AppControl()
        {
            FolderPath = null;
            BarIcon = null;
            GroupId = 0;
            Id = 0;
            Order = 0;
            Name = null;
            Version = null;
            MainDll = null;
            AppObject = null;
            PfnCommand = null;
            PfnWndProc = null;
            m_notifyMatrixWM = 0;
            m_show = false;
            m_width = 0;
            m_height = 0;
            m_posX = 0;
            m_posY = 0;
            m_zIndex = 0;
            m_hasGadgetMode = false;
            m_isGadgetMode = false;
            m_gadgetPosX = 0;
            m_gadgetPosY = 0;
            m_isDllLoaded = false;
            m_isAppInitialized = false;
            m_isAppShowed = false;

            AppTglBtn01 = null;
            AppTglBtn02 = null;

            m_nullExceptionCount = 0;

            m_utcCreateTime = DateTime.UtcNow;

            m_notifyMatrixWM = CommonFunction.GetNotifyMatrixWM();
            // Id is still 0 at this point, so this log line always reads "[AppId = 0]".
            if (0 == m_notifyMatrixWM)
            {
                Logger.log_error("[AppId = " + Id + "] GetNotifyMatrixWM() failed.", -1, "AppControl", "AppControl");
            }
        }

        /// <summary>
        /// Idempotent: once m_isDllLoaded is set, later calls return true without touching the
        /// assembly again. Returns false when no type matches, when the instance or either method
        /// is missing, or on any exception, including a ReflectionTypeLoadException from GetTypes
        /// or an AmbiguousMatchException from an overloaded Command.
        /// </summary>
        public bool LoadDll()
        {
            try
            {
                if (m_isDllLoaded)
                {
                    return true;
                }

                // LoadFile needs an absolute path, so FolderPath must be absolute and end with a
                // separator for this concatenation to name the file.
                Assembly asm = Assembly.LoadFile(FolderPath + MainDll);
                System.Type[] types = asm.GetTypes();
                foreach (System.Type t in types)
                {
                    // Matches on the simple type name only, ignoring namespace; the first match in
                    // GetTypes order wins and the loop stops there.
                    if (("GadgetUserControl" == t.Name) || ("AppUserControl" == t.Name) || ("UserControl1" == t.Name))
                    {
                        // Needs a public parameterless constructor; "as" yields null for a type
                        // that is not a UserControl, which the null check below turns into a
                        // failure.
                        AppObject = Activator.CreateInstance(t) as UserControl;
                        PfnCommand = t.GetMethod("Command");
                        PfnWndProc = t.GetMethod("WndProc");

                        // Refreshes the cached geometry from AppSetup.ini before the object is
                        // accepted, so Width, Height and positions are valid as soon as the DLL is
                        // loaded.
                        if (!UpdateAppStatus())
                        {
                            Logger.log_error("[AppId = " + Id + "] Updating status failed.", -1, "AppControl", "LoadDll");
                            return false;
                        }

                        if ((null == AppObject) || (null == PfnCommand) || (null == PfnWndProc))
                        {
                            Logger.log_error("[AppId = " + Id + "] AppObject/FuncPointer is null.", -1, "AppControl", "LoadDll");
                            return false;
                        }

                        // AppObject was just checked to be non-null, so this sets the flag to true
                        // and later calls take the early return above.
                        m_isDllLoaded = (null != AppObject);

                        return true;
                    }                   
                }

                // Reached only when no type in the assembly has any of the three accepted names.
                Logger.log_error("[AppId = " + Id + "] not found...", -1, "AppControl", "LoadDll");
            }
            catch (Exception ex)
            {
                Logger.log_error("[AppId = " + Id + "] Exception: " + ex.ToString(), -1, "AppControl", "LoadDll");
            }

            return false;
        }

        /// <summary>
        /// Sends the init code with the DPI factor as second argument, loading the DLL first if
        /// needed. m_isAppInitialized is set only after both the command and the ini refresh
        /// succeed, so a failed attempt is retried in full on the next call.
        /// </summary>
        public bool InitApp(double dDpiFactor)
        {
            try
            {
                if (m_isAppInitialized)
                {
                    return true;
                }

                if ((null == AppObject) || (false == m_isDllLoaded))
                {
                    if (!LoadDll())
                    {
                        Logger.log_error("[AppId = " + Id + "] LoadDll() failed.", -1, "AppControl", "InitApp");
                        return false;
                    }
                }

                // Rechecked because LoadDll's early return looks only at m_isDllLoaded, while
                // AppObject has a public setter.
                if ((null == AppObject) || (false == m_isDllLoaded))
                {
                    Logger.log_error("[AppId = " + Id + "] Dll is not loaded.", -1, "AppControl", "InitApp");
                    return false;
                }

                Object[] param = { 65537u, dDpiFactor, null };// NOTIFY_CODE_INIT_APP = 65537
                // A Command that returns void yields null and a non-bool result fails the cast;
                // both throw and end in the catch, returning false.
                if (!(bool)PfnCommand.Invoke(AppObject, param))
                {
                    Logger.log_error("[AppId = " + Id + "] Initializing app failed.", -1, "AppControl", "InitApp");
                    return false;
                }

                // Re-reads AppSetup.ini after the init command, so the cached values match the
                // file as it stands after the app has initialized.
                if (!UpdateAppStatus())
                {
                    Logger.log_error("[AppId = " + Id + "] Updating status failed.", -1, "AppControl", "InitApp");
                    return false;
                }

                m_isAppInitialized = true;
                return true;
            }
            catch (Exception ex)
            {
                Logger.log_error("[AppId = " + Id + "] Exception: " + ex.ToString(), -1, "AppControl", "InitApp");
            }

            return false;
        }

        /// <summary>
        /// Sends the show code with the mode; on success both shown flags are set, which HideApp
        /// clears.
        /// </summary>
        public bool ShowApp(UInt32 mode)
        {
            try
            {
                // The mode is passed through unchanged as the second argument and the third slot
                // is null.
                Object[] param = { 65538u, mode, null }; // NOTIFY_CODE_SHOW_APP = 65538
                if (!(bool)PfnCommand.Invoke(AppObject, param))
                {
                    Logger.log_error("[AppId = " + Id + "] Showing app failed.", -1, "AppControl", "ShowApp");
                    return false;
                }

                m_show = true;
                m_isAppShowed = true;
                return true;
            }
            catch (Exception ex)
            {
                Logger.log_error("[AppId = " + Id + "] Exception: " + ex.ToString(), -1, "AppControl", "ShowApp");
            }

            return false;
        }

        /// <summary>
        /// Skips the command only when both shown flags are false. For example, if the ini has
        /// Show=1 and ShowApp was never called, m_show is true and the hide command is still sent.
        /// </summary>
        public bool HideApp(UInt32 mode)
        {
            try
            {
                if (!m_isAppShowed && !m_show)
                {
                    return true;
                }

                Object[] param = { 65539u, mode, null }; // NOTIFY_CODE_HIDE_APP = 65539
                if (!(bool)PfnCommand.Invoke(AppObject, param))
                {
                    Logger.log_error("[AppId = " + Id + "] Hiding app failed.", -1, "AppControl", "HideApp");
                    return false;
                }

                // Clears the flags in memory only; the ini "Show" key is written solely by the
                // Show setter.
                m_show = false;
                m_isAppShowed = false;
                return true;
            }
            catch (Exception ex)
            {
                Logger.log_error("[AppId = " + Id + "] Exception: " + ex.ToString(), -1, "AppControl", "HideApp");
            }

            return false;
        }

        /// <summary>
        /// Sends the uninit code with no arguments and clears m_isAppInitialized so a later InitApp
        /// sends init again. The DLL stays loaded and the shown flags are left as they are.
        /// </summary>
        public bool UninitApp()
        {
            try
            {
                Object[] param = { 65540u, null, null }; // NOTIFY_CODE_UNINIT_APP = 65540
                if (!(bool)PfnCommand.Invoke(AppObject, param))
                {
                    Logger.log_error("[AppId = " + Id + "] Uninitializing app failed.", -1, "AppControl", "UninitApp");
                    return false;
                }

                m_isAppInitialized = false;
                return true;
            }
            catch (Exception ex)
            {
                Logger.log_error("[AppId = " + Id + "] Exception: " + ex.ToString(), -1, "AppControl", "UninitApp");
            }

            return false;
        }

        /// <summary>
        /// Passes the horizontal and vertical factors as the second and third arguments; no cached
        /// state changes.
        /// </summary>
        public bool SendScaleData(double sX, double sY)
        {
            try
            {
                Object[] param = { 65541u, sX, sY }; // NOTIFY_CODE_SCALE_APP = 65541
                if (!(bool)PfnCommand.Invoke(AppObject, param))
                {
                    Logger.log_error("[AppId = " + Id + "] Initializing app failed.", -1, "AppControl", "InitApp");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.log_error("[AppId = " + Id + "] Exception: " + ex.ToString(), -1, "AppControl", "InitApp");
            }

            return false;
        }

        /// <summary>
        /// Returns the app's own bool result; an exception also yields false, so callers cannot
        /// tell an unhandled message from a failed call.
        /// </summary>
        public bool WndProc(UInt32 msg, UIntPtr wParam, IntPtr lParam)
        {
            try
            {
                Object[] param = { msg, wParam, lParam };
                return (bool)PfnWndProc.Invoke(AppObject, param);
            }
            catch (Exception ex)
            {
                Logger.log_error("[AppId = " + Id + "] Exception: " + ex.ToString(), -1, "AppControl", "WndProc");
            }

            return false;
        }

        /// <summary>
        /// Reloads ten [Setup] keys from FolderPath + AppSetup.ini. A missing key or file reads as
        /// 0, so the matching field resets to 0 or false, and the method still returns true. The
        /// unsigned values widen to double, and ZIndex is cast to int.
        /// </summary>
        public bool UpdateAppStatus()
        {
            try
            {
                string path = FolderPath + "AppSetup.ini";

                m_show = 0 != GetPrivateProfileInt("Setup", "Show", 0, path);

                m_width = GetPrivateProfileInt("Setup", "Width", 0, path);

                m_height = GetPrivateProfileInt("Setup", "Height", 0, path);

                m_posX = GetPrivateProfileInt("Setup", "PosX", 0, path);

                m_posY = GetPrivateProfileInt("Setup", "PosY", 0, path);

                m_zIndex = (int)GetPrivateProfileInt("Setup", "ZIndex", 0, path);

                m_hasGadgetMode = 0 != GetPrivateProfileInt("Setup", "HasGadgetMode", 0, path);

                m_isGadgetMode = 0 != GetPrivateProfileInt("Setup", "IsGadgetMode", 0, path);

                m_gadgetPosX = GetPrivateProfileInt("Setup", "GadgetPosX", 0, path);

                m_gadgetPosY = GetPrivateProfileInt("Setup", "GadgetPosY", 0, path);

                return true;
            }
            catch (Exception ex)
            {
                Logger.log_error("[AppId = ] Exception: " + ex.ToString(), -1, "AppControl", "ReloadAppStatus");
            }

            return false;
        }

        /// <summary>
        /// Setting it updates memory and persists "1" or "0" to the ini without sending any command
        /// to the app.
        /// </summary>
        public bool Show
        {
            get { return m_show; }
            set
            {
                m_show = value;

                string path = FolderPath + "AppSetup.ini";
                string strShow = (m_show ? 1 : 0).ToString();

                WritePrivateProfileString(
                    "Setup",
                    "Show",
                    strShow,
                    path);
            }
        }

        /// <summary>
        /// Width and Height have no setters; they change only when UpdateAppStatus re-reads the
        /// ini.
        /// </summary>
        public double Width
        {
            get { return m_width; }
        }

        public double Height
        {
            get { return m_height; }
        }

        /// <summary>
        /// Negative input is clamped, e.g. -15 is stored and written as 0. The value is written
        /// with double.ToString, which formats with the current culture.
        /// </summary>
        public double PosX
        {
            get { return m_posX; }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }

                m_posX = value;

                string path = FolderPath + "AppSetup.ini";
                string strPosX = m_posX.ToString();

                WritePrivateProfileString(
                    "Setup",
                    "PosX",
                    strPosX,
                    path);
            }
        }

        /// <summary>
        /// Same clamp-then-persist rule as PosX, for the "PosY" key.
        /// </summary>
        public double PosY
        {
            get { return m_posY; }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }

                m_posY = value;

                string path = FolderPath + "AppSetup.ini";
                string strPosY = m_posY.ToString();

                WritePrivateProfileString(
                    "Setup",
                    "PosY",
                    strPosY,
                    path);
            }
        }

        /// <summary>
        /// Clamps negatives to 0 before persisting, so the stored z-order is never below 0.
        /// </summary>
        public int ZIndex
        {
            get { return m_zIndex; }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }

                m_zIndex = value;

                string path = FolderPath + "AppSetup.ini";
                string strZIndex = m_zIndex.ToString();

                WritePrivateProfileString(
                    "Setup",
                    "ZIndex",
                    strZIndex,
                    path);
            }
        }

        /// <summary>
        /// Persisted as "1" or "0", the same form UpdateAppStatus reads back as nonzero or zero.
        /// </summary>
        public bool HasGadgetMode
        {
            get { return m_hasGadgetMode; }
            set
            {
                m_hasGadgetMode = value;

                string path = FolderPath + "AppSetup.ini";
                string strHasGadgetMode = (m_hasGadgetMode ? 1 : 0).ToString();

                WritePrivateProfileString(
                    "Setup",
                    "HasGadgetMode",
                    strHasGadgetMode,
                    path);
            }
        }

        /// <summary>
        /// Persisted as "1" or "0" under "IsGadgetMode"; no command is sent to the app.
        /// </summary>
        public bool IsGadgetMode
        {
            get { return m_isGadgetMode; }
            set
            {
                m_isGadgetMode = value;

                string path = FolderPath + "AppSetup.ini";
                string strIsGadgetMode = (m_isGadgetMode ? 1 : 0).ToString();

                WritePrivateProfileString(
                    "Setup",
                    "IsGadgetMode",
                    strIsGadgetMode,
                    path);
            }
        }

        /// <summary>
        /// Gadget-mode counterpart of PosX, with the same negative clamp, written under
        /// "GadgetPosX".
        /// </summary>
        public double GadgetPosX
        {
            get { return m_gadgetPosX; }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }

                m_gadgetPosX = value;

                string path = FolderPath + "AppSetup.ini";
                string strGadgetPosX = m_gadgetPosX.ToString();

                WritePrivateProfileString(
                    "Setup",
                    "GadgetPosX",
                    strGadgetPosX,
                    path);
            }
        }

        /// <summary>
        /// Gadget-mode counterpart of PosY, with the same negative clamp, written under
        /// "GadgetPosY".
        /// </summary>
        public double GadgetPosY
        {
            get { return m_gadgetPosY; }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }

                m_gadgetPosY = value;

                string path = FolderPath + "AppSetup.ini";
                string strGadgetPosY = m_gadgetPosY.ToString();

                WritePrivateProfileString(
                    "Setup",
                    "GadgetPosY",
                    strGadgetPosY,
                    path);
            }
        }

        public bool IsDllLoaded
        {
            get { return m_isDllLoaded; }
        }

        public bool IsAppInitialized
        {
            get { return m_isAppInitialized; }
        }

        /// <summary>
        /// Only this class's constructor assigns these two buttons, setting them to null.
        /// </summary>
        public ToggleButton AppTglBtn01
        {
            get;
            set;
        }

        public ToggleButton AppTglBtn02
        {
            get;
            set;
        }
    }
}
