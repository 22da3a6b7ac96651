/*
 * Displays one process as a row with its name and the small icon of its executable, looking up the
 * executable path with a WMI query on the process ID.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Management;

namespace AEGISIII
{
    /// <summary>
    /// ClosingItem.xaml 的互動邏輯
    /// </summary>
    public partial class ClosingItem : UserControl
    {

        public ClosingItem(String strProcessName,int iProcessID)
        {
            InitializeComponent();
             // The name is set before the icon steps, so a failure anywhere in the icon path
             // leaves a row with a name and no icon.
             try
            {
                MemoryStream ms = new MemoryStream();
                BitmapImage image = new BitmapImage();
                ProcessName.Text = strProcessName;
                using System.Drawing.Icon icon = IconReader.GetFileIcon(GetMainModuleFilepath(iProcessID), IconReader.IconSize.Small, false);
                using System.Drawing.Bitmap bitmap = icon.ToBitmap();
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                image.BeginInit();
                // Writing the Png leaves the stream at its end; it is rewound so the image decodes
                // from the start.
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                image.StreamSource = ms;
                image.EndInit();
                ProfileIcon.Source = image;
            }
            catch (Exception m)
            {
            }
        }

        /// <summary>
        /// Returns the ExecutablePath of the first matching Win32_Process. It returns an empty
        /// string when no process matches or the query throws, and null when the property value is
        /// null.
        /// </summary>
        private string GetMainModuleFilepath(int processId)
        {
            try
            {
                string wmiQueryString = @"SELECT ProcessId, ExecutablePath FROM Win32_Process WHERE ProcessId = " + processId;
                using (var searcher = new ManagementObjectSearcher(wmiQueryString))
                using (var results = searcher.Get())
                {
                    var mo = results.Cast<ManagementObject>().FirstOrDefault();
                    if (mo != null)
                    {
                        return (string)mo["ExecutablePath"];
                    }
                }
                return "";
            }
            catch (Exception m)
            {
               return "";
            }
        }
    }
}
