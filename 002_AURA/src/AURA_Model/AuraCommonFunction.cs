using System;
using System.Runtime.InteropServices;

namespace AURA.AURA_Model
{
    /// <summary>
    /// The INI files through kernel32, and the lighting hardware: ACPI WMI (ACPIWMI.dll), the
    /// headset check (AsOculusHelper.dll) and the lighting controller's HID library
    /// (LightingHID.dll). These native libraries belong to the hardware and are installed with it.
    /// </summary>
    internal static class AuraCommonFunction
    {
        #region INI
        /// <summary>
        /// Signed, so the negative TUNE values come back as they were written.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern int GetPrivateProfileInt(string section, string key, int defaultValue, string filePath);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern bool WritePrivateProfileString(string section, string key, string value, string filePath);
        #endregion

        #region ACPI WMI
        [DllImport("ACPIWMI.dll")]
        internal static extern bool AsWMI_Open();

        [DllImport("ACPIWMI.dll")]
        internal static extern bool AsWMI_GetDeviceStatus(UInt32 dwID, ref UInt32 dwResult);

        [DllImport("ACPIWMI.dll")]
        internal static extern bool AsWMI_NB_GetDeviceStatus(UInt32 dwID, ref UInt32 dwResult);

        [DllImport("ACPIWMI.dll")]
        internal static extern bool AsWMI_DeviceControl(UInt32 dwID, UInt32 dwAction);

        [DllImport("ACPIWMI.dll", EntryPoint = "AsWMI_DeviceControl")]
        internal static extern bool WMI_DeviceControl(UInt32 dwID, UInt32 dwAction);

        [DllImport("ACPIWMI.dll", EntryPoint = "AsWMI_NB_DeviceControl")]
        internal static extern bool WMI_NB_DeviceControl(UInt32 dwID, int dwAction);

        [DllImport("AsOculusHelper.dll")]
        internal static extern bool CheckOculus();
        #endregion

        #region HID
        [DllImport("LightingHID.dll")]
        internal static extern bool InitHIDControl();

        [DllImport("LightingHID.dll")]
        internal static extern bool SetGeneralEffect(int command, int length, int value);

        [DllImport("LightingHID.dll")]
        internal static extern bool SetEffectColor(int effect, int color, int zone, int speed, int direction);

        [DllImport("LightingHID.dll")]
        internal static extern bool ExecuteCmd(int duration, bool save);
        #endregion
    }
}
