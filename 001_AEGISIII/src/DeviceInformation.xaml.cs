/*
 * Fills a panel with the board model, CPU name and GPU name read from WMI, plus disk and RAM
 * totals passed in by the caller; setHDRAM adds the available amounts later.
 */
using System.Management;
using System.Windows;
using System.Windows.Controls;

namespace AEGISIII
{
    /// <summary>
    /// DeviceInformation.xaml 的互動邏輯
    /// </summary>
    public partial class DeviceInformation : UserControl
    {
        public DeviceInformation(double dHDDTotal, double dRAMTotal)
        {
            InitializeComponent();

            // WMI is queried on the constructing thread, so construction waits for all three
            // queries.
            SetSystemInformation();
            // Values use the current culture's default format without rounding, e.g. 476.94
            // becomes 476.94GB DISK.
            tHDD.Text = dHDDTotal.ToString()  + "GB DISK";
            tMemory.Text = dRAMTotal.ToString() + "GB RAM";
        }

        /// <summary>
        /// Each loop keeps the last instance, so with several video controllers the last one is
        /// shown. A null property value leaves its text empty.
        /// </summary>
        private void SetSystemInformation()
        {

            using (var searcher = new ManagementClass("Win32_BaseBoard"))
            {
                foreach (ManagementObject item in searcher.GetInstances())
                {
                    tModel.Text = item.Properties["Product"].Value?.ToString();
                }
            }

            using (var searcher = new ManagementClass("Win32_Processor"))
            {
                foreach (ManagementObject item in searcher.GetInstances())
                {
                    tCPU.Text = item.Properties["Name"].Value?.ToString();
                }
            }

            using (var searcher = new ManagementClass("Win32_VideoController"))
            {
                foreach (ManagementObject item in searcher.GetInstances())
                {
                    tGPU.Text = item.Properties["Name"].Value?.ToString();
                }
            }
        }

        /// <summary>
        /// Each call replaces both texts, e.g. 12.5 gives (12.5 GB available).
        /// </summary>
        public void setHDRAM(double dHDDAvailable, double dRAMAvailable)
        {
            tHDDAvailable.Text = "(" + dHDDAvailable.ToString() + " GB available)";
            tMemoryAvailable.Text = "(" + dRAMAvailable.ToString() + " GB available)";
        }
    }
}
