/*
 * Displays one process as a checkable row with its title, CPU use, memory use and executable icon,
 * and reports every change of its check box to its owner through CheckEvent. Clicking the name
 * toggles the box, which goes through the same event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using Microsoft.Win32;

namespace AEGISIII
{
    /// <summary>
    /// ProcessItem.xaml 的互動邏輯
    /// </summary>
    public partial class ProcessItem : UserControl
    {
        /// <summary>
        /// Display values after the raw inputs are divided by 1024.
        /// </summary>
        private double mCPU, mMemory;
        /// <summary>
        /// Public so the owner can read the executable name and path when saving or restoring
        /// checks.
        /// </summary>
        public string m_ProcessTitle, m_strFullPath, m_strExe;

        public event EventHandler CheckEvent;
        /// <summary>
        /// Raised for both checked and unchecked; listeners read ProcessCB.IsChecked to tell which.
        /// With no listener, nothing happens.
        /// </summary>
        protected virtual void OnCheck()
        {
            if (CheckEvent != null)
                CheckEvent(this, EventArgs.Empty);
        }

        public ProcessItem(String strProcessName, String strDescription, String strFullPath, String strExe, Double dCPU, Double dMemory)
        {
            InitializeComponent();
            try
            {
                // An empty description falls back to the process name.
                if (strDescription.Equals(""))
                {
                    m_ProcessTitle = strProcessName;
                }
                else
                {
                    m_ProcessTitle = strDescription;
                }
                
                m_strFullPath = strFullPath;
                m_strExe = strExe;
            
                ProcessName.Text = m_ProcessTitle;
                // Inputs are divided by 1024 and rounded to two places, e.g. 1536 gives 1.5% and
                // 524288 gives 512 MB.
                mCPU = Math.Round(dCPU / 1024, 2);
                mMemory = Math.Round(dMemory / 1024, 2);
                ProcessCPU.Text = mCPU.ToString() + "%";
                ProcessMemory.Text = mMemory.ToString() + " MB";
                m_strFullPath = strFullPath;

                // The icon steps come last, so a failure here still leaves the texts and fields
                // set.
                MemoryStream ms = new MemoryStream();
                BitmapImage image = new BitmapImage();
                using System.Drawing.Icon icon = IconReader.GetFileIcon(m_strFullPath, IconReader.IconSize.Small, false);
                using System.Drawing.Bitmap bitmap = icon.ToBitmap();
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                image.BeginInit();
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                image.StreamSource = ms;
                image.EndInit();
                ProfileIcon.Source = image;
            }
            catch (Exception m)
            {
            }
        }

        #region ProcessCB
        private void ProcessCB_Checked(object sender, RoutedEventArgs e)
        {
            OnCheck();
        }
        private void ProcessCB_Unchecked(object sender, RoutedEventArgs e)
        {
            OnCheck();
        }
        #endregion       

        #region ProcessName
        /// <summary>
        /// Toggling the box raises Checked or Unchecked, and so CheckEvent, just as a direct click
        /// on the box does.
        /// </summary>
        private void ProcessName_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (ProcessCB.IsChecked == true)
            {
                ProcessCB.IsChecked = false;
            }
            else
            {
                ProcessCB.IsChecked = true;
            }
        }
        #endregion
    }
}
