/*
 * Gathers the fixed numbers and strings used across the program: command codes, window-message
 * values, message and window names, group and application identifiers, a registry sub-key, and the
 * key names of the setup INI file. Every member is a compile-time constant, so its value is copied
 * into each place that uses it when that code is compiled.
 */
using System;

namespace GPUOverClock
{
    static class Constants
    {
        /// <summary>
        /// The command codes run consecutively from 65537 to 65541, each placed just above 65536.
        /// </summary>
        public const UInt32 CMD_INIT_APP = (65536 + 1);
        public const UInt32 CMD_SHOW_APP = (65536 + 2);
        public const UInt32 CMD_HIDE_APP = (65536 + 3);
        public const UInt32 CMD_UNINIT_APP = (65536 + 4);
        public const UInt32 CMD_SET_SCALE = (65536 + 5);
        /// <summary>
        /// 65536 - 1 evaluates to 65535 (0xFFFF).
        /// </summary>
        public const UInt32 HWND_BROADCAST = (65536 - 1);
        /// <summary>
        /// 1 &lt;&lt; 4 evaluates to 16 (0x10).
        /// </summary>
        public const UInt32 WM_CLOSE = (1 << 4);
        public const string MSTR_CLOSE_APPS = "AEGIS III - Close Apps";
        public const string MSTR_NOTIFY_MATRIX = "AEGIS III - Notify Matrix";
        public const string MSTR_SOCIAL_NETWORK_NOTIFICATION = "AEGIS III - Social Network Notification";
        public const string MSTR_TURBO_GEAR_NOTIFICATION = "AEGIS III - Turbo";
        public const string MSTR_MASK = "AEGIS III - Mask";
        /// <summary>
        /// Group values step by 16: 0, 16, 32 and 48.
        /// </summary>
        public const UInt32 GROUP_MATRIX = 0;
        public const UInt32 GROUP_TOOL = 16;
        public const UInt32 GROUP_MONITOR = 32;
        public const UInt32 GROUP_GAME_MODE = 48;
        /// <summary>
        /// Each application ID is a multiple of 256 plus a small index, e.g. 256 * 3 + 2 = 770;
        /// integer division by 256 gives 1, 2 or 3.
        /// </summary>
        public const UInt32 APP_ID_LIGHTING = (256 + 1);
        public const UInt32 APP_ID_MAP = (256 + 2);
        public const UInt32 APP_ID_SYSTEM_USAGE = (512 + 1);
        public const UInt32 APP_ID_THRESHOLD_SETTING = (512 + 2);
        public const UInt32 APP_ID_BOOST_LAUNCHER = (256 * 3 + 1);
        public const UInt32 APP_ID_GAME_ALIVE = (256 * 3 + 2);
        public const UInt32 APP_ID_TURBO_GEAR = (256 * 3 + 3);

        // Registry
        public const string BASE_SUB_KEY = "SOFTWARE\\BRIVERIA\\AEGIS III";

        // AppMatrix
        public const string MATRIX_CLASS_NAME = "AEGIS III Class";
        public const string MATRIX_CAPTION_NAME = "AEGIS III";

        // AppSetup.ini structure
        public const string APP_MAIN_INI_NAME = "AppSetup.ini";
        /// <summary>
        /// Section name under which the keys that follow are grouped.
        /// </summary>
        public const string APP_MAIN_SECTION_NAME = "Setup";
        public const string APP_INI_KEY_SHOW = "Show";
        public const string APP_INI_KEY_WIDTH = "Width";
        public const string APP_INI_KEY_HEIGHT = "Height";
        public const string APP_INI_KEY_POS_X = "PosX";
        public const string APP_INI_KEY_POS_Y = "PosY";
        public const string APP_INI_KEY_Z_INDEX = "ZIndex";
        public const string APP_INI_KEY_HAS_GADGET_MODE = "HasGadgetMode";
        public const string APP_INI_KEY_IS_GADGET_MODE = "IsGadgetMode";
        public const string APP_INI_KEY_GADGET_POS_X = "GadgetPosX";
        public const string APP_INI_KEY_GADGET_POS_Y = "GadgetPosY";
    }
}
