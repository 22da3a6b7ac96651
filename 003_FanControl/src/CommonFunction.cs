/*
 * Thin wrappers over user32 and kernel32 calls used by the fan panel: INI reads and writes,
 * registered window message ids, sends and posts to the host's main window, and a MIME lookup in
 * the registry. Each wrapper catches exceptions from the interop layer, such as a missing DLL, and
 * returns a fixed fallback instead of throwing. Win32 return values are not inspected, so true or
 * a returned id reflects only that nothing threw.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Runtime.ExceptionServices;

using Forms = System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using Microsoft.Win32;
using System.IO;

namespace FanControl
{
    /// <summary>
    /// Every member is static and the class holds no state, so its calls can be made in any order.
    /// </summary>
    static class CommonFunction
    {
        #region External Function
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// SendMessage blocks until the target window has processed the message, while PostMessage
        /// below queues the message and returns at once.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, UIntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr PostMessage(IntPtr hWnd, uint Msg, UIntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern uint RegisterWindowMessage(string lpMsgString);

        /// <summary>
        /// Copies at most nSize characters, including the terminator, into lpReturnedString, and
        /// falls back to lpDefault when the key is missing. It returns the number of characters
        /// copied.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, uint nSize, string lpFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern bool WritePrivateProfileString(string section, string key, string value, string iniFilePath);

        /// <summary>
        /// Returns nDefault for a missing key. The result is unsigned, so callers cast it to int to
        /// see negative values.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern uint GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName);
        #endregion

        #region Output Window Function



        public static Boolean PostBroadcastMessage(uint msg, UIntPtr wParam, IntPtr lParam)
        {
            try
            {
                // 0xFFFF is the Win32 broadcast handle, so the message is queued for every
                // top-level window; true means only that no exception was thrown.
                PostMessage((IntPtr)0xFFFF, msg, wParam, lParam);
                return true;
            }
            catch (Exception)
            {

            }
            return false;
        }
        public static Boolean SendMessageToMatrix(uint msg, UIntPtr wParam, IntPtr lParam)
        {
            try
            {
                // The target is looked up by window class and title on every call. The lookup
                // result is not checked, so the method returns true even when no such window
                // exists.
                SendMessage(FindWindow("AEGIS III Class", "AEGIS III"), msg, wParam, lParam);
                return true;
            }
            catch (Exception)
            {

            }
            return false;
        }

        public static Boolean PostMessageToMatrix(uint msg, UIntPtr wParam, IntPtr lParam)
        {
            try
            {
                PostMessage(FindWindow("AEGIS III Class", "AEGIS III"), msg, wParam, lParam);
                return true;
            }
            catch (Exception)
            {

            }
            return false;
        }
        /// <summary>
        /// RegisterWindowMessage returns the same id for the same string to every process in the
        /// session, so sender and receiver agree without sharing constants. A result of 0 means the
        /// call failed or threw.
        /// </summary>
        public static uint GetRegisterWindowMessage(string msgString)
        {
            try
            {
                return RegisterWindowMessage(msgString);

            }
            catch (Exception)
            {

            }
            return 0;
        }
        public static uint GetCloseAppsWM()
        {
            try
            {
                return RegisterWindowMessage("AEGIS III - Close Apps");

            }
            catch (Exception)
            {

            }
            return 0;
        }


        public static uint GetNotifyMatrixWM()
        {
            try
            {
                return RegisterWindowMessage("AEGIS III - Notify Matrix");

            }
            catch (Exception)
            {

            }
            return 0;
        }
        public static uint GetSocialNetworkNotificationWM()
        {
            try
            {
                return RegisterWindowMessage("AEGIS III - Social Network Notification");

            }
            catch (Exception)
            {

            }
            return 0;
        }
        public static uint GetTurboGearNotificationWM()
        {
            try
            {
                return RegisterWindowMessage("AEGIS III - Turbo");

            }
            catch (Exception)
            {

            }
            return 0;
        }

        public static uint GetMaskWM()
        {
            try
            {
                return RegisterWindowMessage("AEGIS III - Mask");

            }
            catch (Exception)
            {

            }
            return 0;
        }
        /// <summary>
        /// The id of the overclock status broadcast, whose lParam carries the status.
        /// </summary>
        public static uint g_uOCStatus_BroadcastMsgID()
        {
            try
            {
                return RegisterWindowMessage("WM_BRIVERIA_OC_BROADCAST_MESSAGE");

            }
            catch (Exception)
            {

            }
            return 0;
        }
        public static uint SetMask(bool bMaskOn, uint width = 0, int height = 0)
        {
            try
            {
                // Uses the same string as GetMaskWM, so registering it again yields the same id.
                uint msg = RegisterWindowMessage("AEGIS III - Mask");

                UIntPtr wParam = new UIntPtr(width);
                IntPtr lParam = new IntPtr(height);

                // When the mask is on, its size travels as width in wParam and height in lParam,
                // for example 800 and 600. When it is off, zeros are sent for both. The method
                // returns 0 in every case.
                if (bMaskOn == true)
                {
                    SendMessageToMatrix(msg, wParam, lParam);
                }
                else
                {
                    SendMessageToMatrix(msg, UIntPtr.Zero, (IntPtr)0);
                }
            }
            catch (Exception)
            {

            }
            return 0;
        }
        #endregion





        #region Get file content type
        public static string GetMimeType(string fileName)
        {
            string mimeType = "application/unknown";
            try
            {
                // A name such as "photo.PNG" is looked up as ".png" under HKEY_CLASSES_ROOT. A
                // null name throws here, and the default is returned.
                string ext = System.IO.Path.GetExtension(fileName).ToLower();
                using Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(ext);
                // Either a missing extension key or a key without a Content Type value leaves the
                // "application/unknown" default. The using declaration closes the key when the try
                // block ends.
                if (regKey != null && regKey.GetValue("Content Type") != null)
                {
                    mimeType = regKey.GetValue("Content Type").ToString();
                }
            }
            catch (Exception)
            {

            }

            return mimeType;
        }

        #endregion



    }
}
