using System;
using System.Windows;

using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.IO.Pipes;
using System.Threading;
using Microsoft.Win32;
using System.Text;
using System.Security.Cryptography;

namespace Resetdefault
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Opens the native session that the status and control calls below use; the constructor
        /// calls it before the first status query and never reads its bool result.
        /// </summary>
        [DllImport("ACPIWMI.dll")]
        internal static extern bool AsWMI_Open();

        [DllImport("ACPIWMI.dll")]
        internal static extern bool AsWMI_Close();

        /// <summary>
        /// Takes an ID and an action word; the constructor passes only literal hexadecimal
        /// constants and ignores the returned bool.
        /// </summary>
        [DllImport("ACPIWMI.dll")]
        internal static extern bool AsWMI_DeviceControl(UInt32 dwID, UInt32 dwAction);

        /// <summary>
        /// Returns a value for dwID through the ref argument; the constructor calls it once, with
        /// 0xC00F0000, to choose which command list to send.
        /// </summary>
        [DllImport("ACPIWMI.dll")]
        internal static extern bool AsWMI_GetDeviceStatus(UInt32 dwID, ref UInt32 dwResult);

        [DllImport("kernel32")]
        private static extern uint GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);

        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern IntPtr PostMessage(IntPtr hWnd, uint Msg, UIntPtr wParam,IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint RegisterWindowMessage(string lpString);

        /// <summary>
        /// Its result picks between two command lists in cases 3 and 7; an exception from it lands
        /// in the constructor's catch.
        /// </summary>
        [DllImport("AsOculusHelper.dll")]
        internal static extern bool CheckOculus();

        /// <summary>
        /// Runs the whole program from the constructor: it queries one status value, sends the
        /// fixed command list tied to that value, waits a second and shuts the application down.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            // Every firmware call and the shutdown sit inside this try; an exception from a
            // missing native library or from CheckOculus ends the application with exit code 1.
            try
            {
                // Hides the window first; the constructor never shows it again before shutdown.
                Hide();
                AsWMI_Open();
                // Starts at 0, which no case matches; if the status query leaves it unchanged, or
                // yields any value other than 3, 4, 6, 7 or 8, no command is sent and the app
                // still waits and exits with code 0.
                uint iSystemMode = 0;
                AsWMI_GetDeviceStatus(0xC00F0000, ref iSystemMode);
                // Each case sends its own fixed list of commands in order; there is no default
                // branch, and no bool result from AsWMI_DeviceControl is checked, so a command
                // that returns false does not stop the ones after it.
                switch (iSystemMode)
                {
                    case 3:
                        {
                            // Both branches send the same three commands and differ only in the
                            // action for 0xC00C0000: 0x148AFF when CheckOculus returns true,
                            // 0xFF0000 otherwise.
                            if (CheckOculus())
                            {
                                AsWMI_Open();
                                AsWMI_DeviceControl(0xC00C0000, 0x148AFF);
                                AsWMI_DeviceControl(0xC0007000, 0x4);
                                AsWMI_DeviceControl(0xC0100000, 0x0);
                            }
                            else
                            {
                                AsWMI_Open();
                                AsWMI_DeviceControl(0xC00C0000, 0xFF0000);
                                AsWMI_DeviceControl(0xC0007000, 0x4);
                                AsWMI_DeviceControl(0xC0100000, 0x0);
                            }
                            break;

                        }
                    // Seventeen commands; like case 6 it starts with action 0x03 on 0xC0100001,
                    // but its closing 0xC0100002 actions end in 0 except 0x3000007, where case 6
                    // uses actions ending in 1.
                    case 4:
                        {
                            AsWMI_DeviceControl(0xC0100001, 0x03);
                            AsWMI_DeviceControl(0xC00C0000, 0x1FF0000);
                            AsWMI_DeviceControl(0xC00C0000, 0x2FF2500);
                            AsWMI_DeviceControl(0xC0E00000, 0x1020004);
                            AsWMI_DeviceControl(0xC00D0000, 0x1FF0000);
                            AsWMI_DeviceControl(0xC00D0000, 0x2FF2500);
                            AsWMI_DeviceControl(0xC0E00000, 0x2020004);
                            AsWMI_DeviceControl(0xC00E0002, 0x1FF0000);
                            AsWMI_DeviceControl(0xC00E0000, 0x1FF0000);
                            AsWMI_DeviceControl(0xC0E00000, 0x3010000);
                            AsWMI_DeviceControl(0xC0100003, 0x2);
                            AsWMI_DeviceControl(0xC00E0001, 0x1FF0000);
                            AsWMI_DeviceControl(0xC0E00000, 0x4010000);
                            AsWMI_DeviceControl(0xC0100002, 0x1000000);
                            AsWMI_DeviceControl(0xC0100002, 0x2000000);
                            AsWMI_DeviceControl(0xC0100002, 0x3000007);
                            AsWMI_DeviceControl(0xC0100002, 0x4000000);
                            break;
                        }
                    // Thirty-two commands in groups: each of 0xC00C0000, 0xC00D0000 and 0xC00E0000
                    // through 0xC00E0003 gets the two actions 0x1FF0000 and 0x2FF2500, while the
                    // 0xC0E00000, 0xC0100000 and 0xC0100002 actions step their leading byte from
                    // 0x1 up to 0x6, for example 0x1020004 through 0x6020004.
                    case 6:
                        {
                            AsWMI_DeviceControl(0xC0100001, 0x03);
                            AsWMI_DeviceControl(0xC00C0000, 0x1FF0000);
                            AsWMI_DeviceControl(0xC00D0000, 0x1FF0000);
                            AsWMI_DeviceControl(0xC00C0000, 0x2FF2500);
                            AsWMI_DeviceControl(0xC00D0000, 0x2FF2500);
                            AsWMI_DeviceControl(0xC0E00000, 0x1020004);
                            AsWMI_DeviceControl(0xC0E00000, 0x2020004);
                            AsWMI_DeviceControl(0xC0100000, 0x1040001);
                            AsWMI_DeviceControl(0xC0100000, 0x2040001);
                            AsWMI_DeviceControl(0xC0100002, 0x1000001);
                            AsWMI_DeviceControl(0xC0100002, 0x2000001);
                            AsWMI_DeviceControl(0xC00E0000, 0x1FF0000);
                            AsWMI_DeviceControl(0xC00E0001, 0x1FF0000);
                            AsWMI_DeviceControl(0xC00E0000, 0x2FF2500);
                            AsWMI_DeviceControl(0xC00E0001, 0x2FF2500);
                            AsWMI_DeviceControl(0xC0E00000, 0x3020004);
                            AsWMI_DeviceControl(0xC0E00000, 0x4020004);
                            AsWMI_DeviceControl(0xC0100000, 0x3040001);
                            AsWMI_DeviceControl(0xC0100000, 0x4040001);
                            AsWMI_DeviceControl(0xC0100002, 0x3000001);
                            AsWMI_DeviceControl(0xC0100002, 0x4000001);
                            AsWMI_DeviceControl(0xC00E0002, 0x1FF0000);
                            AsWMI_DeviceControl(0xC00E0003, 0x1FF0000);
                            AsWMI_DeviceControl(0xC00E0002, 0x2FF2500);
                            AsWMI_DeviceControl(0xC00E0003, 0x2FF2500);
                            AsWMI_DeviceControl(0xC0E00000, 0x5020004);
                            AsWMI_DeviceControl(0xC0E00000, 0x6020004);
                            AsWMI_DeviceControl(0xC0100000, 0x5040001);
                            AsWMI_DeviceControl(0xC0100000, 0x6040001);
                            AsWMI_DeviceControl(0xC0100002, 0x5000001);
                            AsWMI_DeviceControl(0xC0100002, 0x6000001);
                            // This final command appears in no other case, so it is sent only when
                            // the status is 6.
                            AsWMI_DeviceControl(0xC0006000, 0x1);
                            break;
                        }
                    // Both branches start with action 0x01 on 0xC0100001 and end with the same
                    // four 0xC0100002 actions 0x1000001 through 0x4000001; the CheckOculus branch
                    // sends the single action 0x1148AFF per ID and 0xC0E00000 actions ending in
                    // 010004, while the other sends the 0x1FF0000 and 0x2FF2500 pair per ID and
                    // actions ending in 020004.
                    case 7:
                        {
                            if (CheckOculus())
                            {
                                AsWMI_Open();
                                AsWMI_DeviceControl(0xC0100001, 0x01);
                                AsWMI_DeviceControl(0xC00C0000, 0x1148AFF);
                                AsWMI_DeviceControl(0xC0E00000, 0x1010004);
                                AsWMI_DeviceControl(0xC0100000, 0x1010001);
                                AsWMI_DeviceControl(0xC00E0000, 0x1148AFF);
                                AsWMI_DeviceControl(0xC0E00000, 0x2010004);
                                AsWMI_DeviceControl(0xC0100000, 0x2010001);
                                AsWMI_DeviceControl(0xC00E0002, 0x1148AFF);
                                AsWMI_DeviceControl(0xC00E0003, 0x1148AFF);
                                AsWMI_DeviceControl(0xC0E00000, 0x3010004);
                                AsWMI_DeviceControl(0xC0E00000, 0x4010004);
                                AsWMI_DeviceControl(0xC0100000, 0x3010001);
                                AsWMI_DeviceControl(0xC0100000, 0x4010001);
                                AsWMI_DeviceControl(0xC0100002, 0x1000001);
                                AsWMI_DeviceControl(0xC0100002, 0x2000001);
                                AsWMI_DeviceControl(0xC0100002, 0x3000001);
                                AsWMI_DeviceControl(0xC0100002, 0x4000001);
                            }
                            else
                            {
                                AsWMI_Open();
                                AsWMI_DeviceControl(0xC0100001, 0x01);
                                AsWMI_DeviceControl(0xC00C0000, 0x1FF0000);
                                AsWMI_DeviceControl(0xC00C0000, 0x2FF2500);
                                AsWMI_DeviceControl(0xC0E00000, 0x1020004);
                                AsWMI_DeviceControl(0xC0100000, 0x1010001);
                                AsWMI_DeviceControl(0xC00E0000, 0x1FF0000);
                                AsWMI_DeviceControl(0xC00E0000, 0x2FF2500);
                                AsWMI_DeviceControl(0xC0E00000, 0x2020004);
                                AsWMI_DeviceControl(0xC0100000, 0x2010001);
                                AsWMI_DeviceControl(0xC00E0002, 0x1FF0000);
                                AsWMI_DeviceControl(0xC00E0003, 0x1FF0000);
                                AsWMI_DeviceControl(0xC00E0002, 0x2FF2500);
                                AsWMI_DeviceControl(0xC00E0003, 0x2FF2500);
                                AsWMI_DeviceControl(0xC0E00000, 0x3020004);
                                AsWMI_DeviceControl(0xC0E00000, 0x4020004);
                                AsWMI_DeviceControl(0xC0100000, 0x3010001);
                                AsWMI_DeviceControl(0xC0100000, 0x4010001);
                                AsWMI_DeviceControl(0xC0100002, 0x1000001);
                                AsWMI_DeviceControl(0xC0100002, 0x2000001);
                                AsWMI_DeviceControl(0xC0100002, 0x3000001);
                                AsWMI_DeviceControl(0xC0100002, 0x4000001);
                            }
                            break;
                        }
                    // Its first three commands match the start of case 7's non-CheckOculus branch;
                    // it then sends 0x2020004 to 0xC0E00000 and 0x2000000 to 0xC0100002, five
                    // commands in all.
                    case 8:
                        {
                            AsWMI_Open();
                            AsWMI_DeviceControl(0xC0100001, 0x01);
                            AsWMI_DeviceControl(0xC00C0000, 0x1FF0000);
                            AsWMI_DeviceControl(0xC00C0000, 0x2FF2500);
                            AsWMI_DeviceControl(0xC0E00000, 0x2020004);
                            AsWMI_DeviceControl(0xC0100002, 0x2000000);
                            break;
                        }
                }
                // Blocks the constructor's thread for one second after the last command of
                // whichever case ran, and also when no case matched.
                System.Threading.Thread.Sleep(1000);
                // Exit code 0 is returned whatever the status value was and whatever the native
                // calls returned; only an exception gives a different code.
                System.Windows.Application.Current.Shutdown(0);
            }
            catch (Exception)
            {
                // Commands already sent before the exception stay applied; the catch does not undo
                // them and only sets the exit code.
                System.Windows.Application.Current.Shutdown(1);
            }
        }
    }
}
