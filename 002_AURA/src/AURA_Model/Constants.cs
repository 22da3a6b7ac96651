/*
 * Holds shared constant values: numeric command codes for apps and for gadgets, two Win32 message
 * values, named message strings, group indexes, and names for a registry-style path, a window
 * class and caption, and an INI file with its section and keys. Being const, each value is
 * compiled into every place that uses it.
 */
namespace AURA.AURA_Model
{
    internal static class Constants
    {
        public const uint CMD_INIT_APP = 65537;
        public const uint CMD_SHOW_APP = 65538;
        public const uint CMD_HIDE_APP = 65539;
        public const uint CMD_UNINIT_APP = 65540;
        public const uint CMD_SET_SCALE = 65541;

        /// <summary>
        /// Gadget commands reuse the app command values one for one (start, show, hide, exit), so a
        /// value alone cannot tell which set it came from.
        /// </summary>
        public const uint CMD_START_GADGET = 65537;
        public const uint CMD_SHOW_GADGET = 65538;
        public const uint CMD_HIDE_GADGET = 65539;
        public const uint CMD_EXIT_GADGET = 65540;

        /// <summary>
        /// These are the Win32 values: HWND_BROADCAST is 0xFFFF and WM_CLOSE is 0x0010.
        /// </summary>
        public const uint HWND_BROADCAST = 65535;
        public const uint WM_CLOSE = 16;

        public const string MSTR_CLOSE_APPS = "AEGIS III - Close Apps";
        public const string MSTR_MASK = "AEGIS III - Mask";
        public const string MSTR_NOTIFY_MATRIX = "AEGIS III - Notify Matrix";
        public const string MSTR_NOTIFY_OC_BROADCAST = "WM_BRIVERIA_OC_BROADCAST_MESSAGE";


        // Group Index
        public const uint GROUP_MATRIX = 0;
        public const uint GROUP_TOOL = 16;
        public const uint GROUP_MONITOR = 32;
        public const uint GROUP_GAME_MODE = 48;

        public const string BASE_SUB_KEY = "SOFTWARE\\BRIVERIA\\AEGIS II";
        public const string MATRIX_CLASS_NAME = "AEGIS III Class";
        public const string MATRIX_CAPTION_NAME = "AEGIS III";
        public const string APP_MAIN_INI_NAME = "AppSetup.ini";
        public const string APP_MAIN_SECTION_NAME = "Setup";
        public const string APP_INI_KEY_SHOW = "Show";
        public const string APP_INI_KEY_WIDTH = "Width";
        public const string APP_INI_KEY_HEIGHT = "Height";
        public const string APP_INI_KEY_POS_X = "PosX";
        public const string APP_INI_KEY_POS_Y = "PosY";
    }
}
