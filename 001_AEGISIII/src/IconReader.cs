using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace AEGISIII
{
    /// <summary>
    /// The shell's icon for a file.
    /// </summary>
    public static class IconReader
    {
        public enum IconSize
        {
            Large = 0,
            Small = 1
        }

        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_LARGEICON = 0x0;
        private const uint SHGFI_SMALLICON = 0x1;
        private const uint SHGFI_LINKOVERLAY = 0x8000;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Throws when the shell has no icon for the path; callers keep their empty image then.
        /// </summary>
        public static Icon GetFileIcon(string path, IconSize size, bool linkOverlay)
        {
            uint flags = SHGFI_ICON | (size == IconSize.Small ? SHGFI_SMALLICON : SHGFI_LARGEICON);
            if (linkOverlay)
            {
                flags |= SHGFI_LINKOVERLAY;
            }

            SHFILEINFO info = new SHFILEINFO();
            SHGetFileInfo(path, 0, ref info, (uint)Marshal.SizeOf(info), flags);
            if (info.hIcon == IntPtr.Zero)
            {
                throw new ArgumentException("No icon for " + path);
            }
            // The handle belongs to the caller: the managed copy outlives it.
            Icon icon = (Icon)Icon.FromHandle(info.hIcon).Clone();
            DestroyIcon(info.hIcon);
            return icon;
        }
    }
}
