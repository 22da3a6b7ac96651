/*
 * Loads the app catalogue at startup and exposes it through a lazily created singleton. Initialize
 * reads the root folder and PC type from a base key under HKEY_LOCAL_MACHINE, then the group list
 * from AppSetup.ini in that root folder. It then reads each app's folder from the base key's
 * subkeys and the app's settings from the AppSetup.ini there, and last the major version string.
 * Apps are attached to the group whose Id equals their GroupId, in Order sequence. Uninitialize
 * sends the uninit command to every app in every group, and the finalizer calls it in the mode
 * that keeps going after a failure.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Media.TextFormatting;
using Microsoft.Win32;
using System.Management;
using System.Runtime.InteropServices;
using System.IO;
using System.Security.Principal;

namespace AEGISIII
{
    class MainControl
    {
        /// <summary>
        /// Opened under HKEY_LOCAL_MACHINE; its named values hold root settings and each of its
        /// subkeys describes one app.
        /// </summary>
        private const string BASE_SUB_KEY = @"SOFTWARE\BRIVERIA\AEGIS III";
        private const string REG_VALUE_NAME_MAJOR_VERSION = @"Major Version";
        private const string REG_VALUE_NAME_ROOT_PATH = @"RootPath";
        private const string REG_VALUE_NAME_PC_TYPE = @"PC Type";
        private const string REG_VALUE_NAME_APP_SETUP = @"AppSetup";
        private const string REG_VALUE_NAME_APP_VISIBLE = @"Visible";
        /// <summary>
        /// Root ini path is RootPath + this name with no separator added, while each app's ini path
        /// inserts a backslash before it.
        /// </summary>
        private const string INI_FILE_NAME = @"AppSetup.ini";
        private const string INI_SECTION_SETUP = @"Setup";
        private const string INI_SECTION_GROUP_ORDER = @"GroupOrder";
        private const string INI_KEY_GROUP_COUNT = @"GroupCount";
        /// <summary>
        /// Group sections are named this prefix plus the text stored under the group's position key
        /// in [GroupOrder], e.g. "Group_3".
        /// </summary>
        private const string INI_PARTIAL_SECTION_GROUP = @"Group_";
        private const string INI_KEY_GROUP_CAPTION = @"Caption";
        private const string INI_KEY_GROUP_ICON_PATH = @"IconPath";
        private const string INI_KEY_GROUP_TOOLTIP = @"Tooltip";
        private const string APP_INI_KEY_APP_ID = @"AppID";
        private const string APP_INI_KEY_ORDER = @"Order";
        private const string APP_INI_KEY_GROUP_ID = @"GroupID";
        private const string APP_INI_KEY_BAR_ICON = @"BarIcon";
        private const string APP_INI_KEY_NAME = @"Name";
        private const string APP_INI_KEY_VERSION = @"Version";
        private const string APP_INI_KEY_MAIN_DLL = @"MainDll";
        private const string APP_INI_KEY_SHOW = @"Show";
        private const string APP_INI_KEY_WIDTH = @"Width";
        private const string APP_INI_KEY_HEIGHT = @"Height";
        private const string APP_INI_KEY_POS_X = @"PosX";
        private const string APP_INI_KEY_POS_Y = @"PosY";
        /// <summary>
        /// Capacity in characters for GetPrivateProfileString; longer ini values come back
        /// truncated to 255 characters.
        /// </summary>
        private const UInt32 BUFFER_SIZE = 256;

        /// <summary>
        /// Set true only at the very end of Initialize; it makes Initialize a no-op afterwards and
        /// enables Uninitialize.
        /// </summary>
        private bool IsInitialized
        {
            get;
            set;
        }

        /// <summary>
        /// Stays null after a failed Initialize, so the next Instance call builds and initializes a
        /// fresh object.
        /// </summary>
        private static MainControl m_instance = null;

        public MainControl()
        {
            IsInitialized = false;
            RootPath = null;
            PcType = 0;
            MatrixVersion = null;
            GroupControls = null;
            groupIndex = 0;
        }

        /// <summary>
        /// Passes false so every app still receives uninit after an earlier one fails.
        /// </summary>
        ~MainControl()
        {
            if (!Uninitialize(false))
            {
                Logger.log_error("Uninitialize(false) failed.", -1, "MainControl", "~MainControl");
            }
        }

        /// <summary>
        /// Returns null when Initialize fails; callers have to check the result.
        /// </summary>
        public static MainControl Instance()
        {
            if (null == m_instance)
            {
                m_instance = new MainControl();
                if (!m_instance.Initialize())
                {
                    Logger.log_error("Initialize() failed.", -1, "MainControl", "Instance");
                    m_instance = null;
                }
            }

            return m_instance;
        }

        /// <summary>
        /// The order of steps matters: LoadGroupsInfo needs RootPath from LoadRootRegInfo, and
        /// LoadAppsInfo needs GroupControls from LoadGroupsInfo. Any failure returns false with
        /// IsInitialized still false, keeping whatever was loaded so far.
        /// </summary>
        public bool Initialize()
        {
            if (IsInitialized)
            {
                return true;
            }

            try
            {
                MultiLanguage.IniInitial();
            }
            catch (Exception)
            {
                Logger.log_error("MultiLanguage.IniInitial() failed.", -1, "MainControl", "Initialize");
                return false;
            }

            if (!LoadRootRegInfo())
            {
                Logger.log_error("LoadRootRegInfo() failed.", -1, "MainControl", "Initialize");
                return false;
            }

            if (!LoadGroupsInfo())
            {
                Logger.log_error("LoadGroupsInfo() failed.", -1, "MainControl", "Initialize");
                return false;
            }

            if (!LoadAppsInfo())
            {
                Logger.log_error("LoadAppsInfo() failed.", -1, "MainControl", "Initialize");
                return false;
            }

            if (!GetMatrixVersion())
            {
                Logger.log_error("GetMatrixVersion() failed.", -1, "MainControl", "Initialize");
                return false;
            }

            IsInitialized = true;
            return true;
        }

        /// <summary>
        /// With bReturnIfFalse true it stops at the first app whose UninitApp fails; with false it
        /// continues through all apps and returns false if any failed. IsInitialized is not
        /// cleared, so a later call sends uninit again.
        /// </summary>
        public bool Uninitialize(bool bReturnIfFalse = true)
        {
            if (!IsInitialized)
            {
                return true;
            }

            bool ret = true;
            foreach (GroupControl appGroup in GroupControls)
            {
                foreach (AppControl appControl in appGroup.AppControls)
                {
                    if (!appControl.UninitApp())
                    {
                        Logger.log_error("[AppId = " + appControl.Id + "] appControl.UninitApp() failed.", -1, "MainControl", "Uninitialize");
                        ret = false;

                        if (bReturnIfFalse)
                        {
                            return false;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// RootPath must be present and non-empty and is later concatenated directly with the ini
        /// name, so it must end with a separator. A missing "PC Type" unboxes null and a non-DWORD
        /// value fails the int cast; either throws and yields false.
        /// </summary>
        protected bool LoadRootRegInfo()
        {
            RegistryKey baseKey = null;
            try
            {
                baseKey = Registry.LocalMachine;
                using RegistryKey subKey = baseKey.OpenSubKey(BASE_SUB_KEY);
                if (null == subKey)
                {
                    Logger.log_error("Registry.LocalMachine.OpenSubKey(BASE_SUB_KEY) failed.", -1, "MainControl", "LoadRootRegInfo");
                    return false;
                }

                // A value that is not a string fails this cast and lands in the catch.
                RootPath = (string)subKey.GetValue(REG_VALUE_NAME_ROOT_PATH);
                if (null == RootPath || ("" == RootPath))
                {
                    Logger.log_error("baseKey.GetValue(ROOT_PATH_KEY_NAME) failed.", -1, "MainControl", "LoadRootRegInfo");
                    return false;
                }
                PcType = (int)subKey.GetValue(REG_VALUE_NAME_PC_TYPE);
                return true;
            }catch(Exception ex)
            {
                Logger.log_error("Exception : " + ex.ToString(), -1, "MainControl", "LoadRootRegInfo");
            }

            return false;
        }

        /// <summary>
        /// [GroupOrder] has GroupCount=n and keys "0" to "n-1" holding group ids; each id names a
        /// [Group_&lt;id&gt;] section with Caption, IconPath and Tooltip. For example,
        /// GroupCount=2, 0=3, 1=5 gives GroupControls[0].Id=3 read from [Group_3] and
        /// GroupControls[1].Id=5.
        /// </summary>
        protected bool LoadGroupsInfo()
        {
            try
            {
                StringBuilder returnedString = new StringBuilder((int)BUFFER_SIZE);
                string iniFilePath = RootPath + INI_FILE_NAME;

                uint groupCount = 0;
                groupCount = GetPrivateProfileInt(INI_SECTION_GROUP_ORDER, INI_KEY_GROUP_COUNT, 0, iniFilePath);
                // groupCount is unsigned, so only a missing or zero GroupCount fails here.
                if (0 >= groupCount)
                {
                    Logger.log_error("groupCount <= 0", -1, "MainControl", "LoadGroupsInfo");
                    return false;
                }

                GroupControls = new GroupControl[groupCount];
                for (uint i = 0; i < groupCount; i++)
                {
                    // Returns 0 for a missing or empty value, so every position from 0 to n-1 must
                    // be present.
                    if (0 == GetPrivateProfileString(INI_SECTION_GROUP_ORDER, i.ToString(), "", returnedString, BUFFER_SIZE, iniFilePath))
                    {
                        Logger.log_error("0 == GetPrivateProfileString(INI_SECTION_GROUP_ORDER,...)", -1, "MainControl", "LoadGroupsInfo");
                        return false;
                    }

                    GroupControls[i] = new GroupControl();
                    string subSectionName = INI_PARTIAL_SECTION_GROUP + returnedString.ToString();
                    // The same entry is read again as an integer for Id, while its text form above
                    // built the section name.
                    GroupControls[i].Id = GetPrivateProfileInt(INI_SECTION_GROUP_ORDER, i.ToString(), 0, iniFilePath);
                    // The buffer is reused; a missing key copies the "" default, so the property
                    // becomes empty rather than keeping the previous text.
                    GetPrivateProfileString(subSectionName, INI_KEY_GROUP_CAPTION, "", returnedString, BUFFER_SIZE, iniFilePath);
                    GroupControls[i].Caption = returnedString.ToString();

                    GetPrivateProfileString(subSectionName, INI_KEY_GROUP_ICON_PATH, "", returnedString, BUFFER_SIZE, iniFilePath);
                    GroupControls[i].IconPath = returnedString.ToString();

                    GetPrivateProfileString(subSectionName, INI_KEY_GROUP_TOOLTIP, "", returnedString, BUFFER_SIZE, iniFilePath);
                    GroupControls[i].Tooltip = returnedString.ToString();

                    // Each id must be at least its position, e.g. "1=0" fails because 0 < 1.
                    if (GroupControls[i].Id < i)
                    {
                        Logger.log_error("GroupControls[i].Id < i", -1, "MainControl", "LoadGroupsInfo");
                        return false;
                    }
                }

                return true;

            }catch(Exception ex)
            {
                Logger.log_error("Exception : " + ex.ToString(), -1, "MainControl", "LoadGroupsInfo");
            }

            return false;
        }

        /// <summary>
        /// Builds one AppControl per base-key subkey that has an AppSetup folder value and files it
        /// into the matching group. Subkeys without that value, apps that fail to load and apps
        /// whose GroupId matches no group are skipped, and the method still returns true. Only a
        /// missing base key or an exception returns false.
        /// </summary>
        protected bool LoadAppsInfo()
        {
            RegistryKey baseKey = null;
            AppControl ac = null;
            string appFolderPath = null;
            try
            {
                baseKey = Registry.LocalMachine;
                using RegistryKey appRootKey = baseKey.OpenSubKey(BASE_SUB_KEY);
                if (null == appRootKey)
                {
                    Logger.log_error("Registry.LocalMachine.OpenSubKey(BASE_SUB_KEY) failed.", -1, "MainControl", "LoadAppsInfo");
                    return false;
                }

                string[] appNames = appRootKey.GetSubKeyNames();
                foreach (string subKeyName in appNames)
                {
                    using RegistryKey appKey = appRootKey.OpenSubKey(subKeyName);
                    if (null == appKey)
                    {
                        Logger.log_error("baseKey.OpenSubKey(subKeyName) failed.", -1, "MainControl", "LoadAppsInfo");
                        continue;
                    }

                    // A value that is not a string throws here, which aborts the whole scan
                    // through the outer catch.
                    appFolderPath = (string)appKey.GetValue(REG_VALUE_NAME_APP_SETUP);
                    if (null == appFolderPath)
                    {
                        continue;
                    }

                    ac = LoadAppInfoByIni(appFolderPath);
                    if (null == ac)
                    {
                        Logger.log_error("LoadAppInfoByIni(appFolderPath) failed, AppFolderPath=" + appFolderPath, -1, "MainControl", "LoadAppsInfo");
                        continue;
                    }

                    // GroupControls is non-null here because Initialize runs LoadGroupsInfo first.
                    foreach (GroupControl appGroup in GroupControls)
                    {
                        if (0 == appGroup.Id.CompareTo(ac.GroupId))
                        {
                            // Both branches break, so only the first group with a matching Id is
                            // tried.
                            if (appGroup.Add(ac))
                            {
                                break;
                            }

                            Logger.log_error("appGroup.Add(ac) failed.", -1, "MainControl", "LoadAppsInfo");
                            break;
                        }
                    }
                }

                return true;
            }catch(Exception ex)
            {
                Logger.log_error("Exception : " + ex.ToString(), -1, "MainControl", "LoadAppsInfo");
            }

            return false;
        }

        /// <summary>
        /// Returns null only when the folder does not exist or an exception occurs. Missing keys
        /// are logged but the AppControl is still returned with 0 or "" in those fields.
        /// </summary>
        protected AppControl LoadAppInfoByIni(string appFolderPath)
        {
            AppControl ac = new AppControl();
            StringBuilder returnedString = new StringBuilder((int)BUFFER_SIZE);
            string iniFilePath = appFolderPath + @"\" + INI_FILE_NAME;

            try
            {
                if (false == Directory.Exists(appFolderPath))
                {
                    return null;
                }

                ac.FolderPath = appFolderPath;
                if (0 == ac.FolderPath.CompareTo(""))
                {
                    Logger.log_error("Getting app FolderPath failed.", -1, "MainControl", "LoadAppInfoByIni");
                }
                // Appends the separator AppControl relies on, e.g. "D:\App" becomes "D:\App\".
                if ('\\' != (ac.FolderPath[ac.FolderPath.Length - 1]))
                {
                    ac.FolderPath = ac.FolderPath + @"\";
                }

                ac.Id = GetPrivateProfileInt(INI_SECTION_SETUP, APP_INI_KEY_APP_ID, 0, iniFilePath);
                if (0 == ac.Id)
                {
                    Logger.log_error("Getting app Id failed.", -1, "MainControl", "LoadAppInfoByIni");
                }
                ac.Order = GetPrivateProfileInt(INI_SECTION_SETUP, APP_INI_KEY_ORDER, 0, iniFilePath);
                // An Order of 0 is logged but kept, and GroupControl.Add sorts it before any
                // positive Order.
                if (0 == ac.Order)
                {
                    Logger.log_error("Getting app Order failed.", -1, "MainControl", "LoadAppInfoByIni");
                }
                // GroupId defaults to 0 and is not checked here; it is used only for matching in
                // LoadAppsInfo.
                ac.GroupId = GetPrivateProfileInt(INI_SECTION_SETUP, APP_INI_KEY_GROUP_ID, 0, iniFilePath);
                GetPrivateProfileString(INI_SECTION_SETUP, APP_INI_KEY_BAR_ICON, "", returnedString, BUFFER_SIZE, iniFilePath);
                ac.BarIcon = returnedString.ToString();
                if (0 == ac.BarIcon.CompareTo(""))
                {
                    Logger.log_error("Getting app BarIcon failed.", -1, "MainControl", "LoadAppInfoByIni");
                }
                GetPrivateProfileString(INI_SECTION_SETUP, APP_INI_KEY_NAME, "", returnedString, BUFFER_SIZE, iniFilePath);
                ac.Name = returnedString.ToString();
                if (0 == ac.Name.CompareTo(""))
                {
                    Logger.log_error("Getting app Name failed.", -1, "MainControl", "LoadAppInfoByIni");
                }
                GetPrivateProfileString(INI_SECTION_SETUP, APP_INI_KEY_VERSION, "", returnedString, BUFFER_SIZE, iniFilePath);
                ac.Version = returnedString.ToString();
                if (0 == ac.Version.CompareTo(""))
                {
                    Logger.log_error("Getting app Version failed.", -1, "MainControl", "LoadAppInfoByIni");
                }
                GetPrivateProfileString(INI_SECTION_SETUP, APP_INI_KEY_MAIN_DLL, "", returnedString, BUFFER_SIZE, iniFilePath);
                ac.MainDll = returnedString.ToString();
                if (0 == ac.MainDll.CompareTo(""))
                {
                    Logger.log_error("Getting app MainDll failed.", -1, "MainControl", "LoadAppInfoByIni");
                }
            }
            catch (Exception ex)
            {
                Logger.log_error("Exception : " + ex.ToString(), -1, "MainControl", "LoadAppInfoByIni");
                return null;
            }

            return ac;
        }

        /// <summary>
        /// Reads the "Major Version" string into MatrixVersion; a missing value returns false and
        /// aborts Initialize, and a non-string value throws and yields false.
        /// </summary>
        protected bool GetMatrixVersion()
        {
            RegistryKey baseKey;
            try
            {
                baseKey = Registry.LocalMachine;

                using RegistryKey subKey = baseKey.OpenSubKey(BASE_SUB_KEY);
                if (null == subKey)
                {
                    Logger.log_error("Registry.LocalMachine.OpenSubKey(BASE_SUB_KEY) failed...", -1, "MainControl", "GetMatrixVersion");
                    return false;
                }
                MatrixVersion = (string)subKey.GetValue(REG_VALUE_NAME_MAJOR_VERSION);
                if (null == MatrixVersion)
                {
                    Logger.log_error("baseKey.GetValue(REG_VALUE_NAME_MAJOR_VERSION) failed.", -1, "MainControl", "GetMatrixVersion");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.log_error("Exception: " + ex.ToString(), -1, "MainControl", "GetMatrixVersion");
            }

            return false;
        }

        /// <summary>
        /// Reads GroupCount, group ids and app ids and orders; a missing key or file returns
        /// defaultValue.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileInt", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.U4)]
        extern private static uint GetPrivateProfileInt(
            [MarshalAs(UnmanagedType.LPTStr)] string section,
            [MarshalAs(UnmanagedType.LPTStr)] string key,
            [MarshalAs(UnmanagedType.I4)] int defaultValue,
            [MarshalAs(UnmanagedType.LPTStr)] string filePath);

        /// <summary>
        /// Reads group texts and app fields into the shared BUFFER_SIZE builder.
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

        public string RootPath { get; private set; }
        public int PcType { get; private set; }
        public string MatrixVersion { get; private set; }
        /// <summary>
        /// One entry per [GroupOrder] position, in that order; null until LoadGroupsInfo runs.
        /// </summary>
        public GroupControl[] GroupControls { get; private set; }
        /// <summary>
        /// Assigned only by the constructor, which sets it to 0.
        /// </summary>
        public int groupIndex { get; private set; }
    }
}
