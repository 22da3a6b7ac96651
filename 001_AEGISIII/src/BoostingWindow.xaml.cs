/*
 * Shows a modal dialog where the user picks processes to stop when memory is freed, and stores the
 * picks in an INI blacklist. ShowSetting masks the owner, starts a native process enumeration on
 * the thread pool and plays a frame animation with a DispatcherTimer. When a full run of frames
 * ends after the enumeration task has completed, the tick handler reads the process list from the
 * helper log and builds one ProcessItem per executable. Each item's check change updates a
 * selection counter and enables Save and Cancel. Save writes the checked executables to the
 * blacklist file, and Cancel restores the checks from the last saved list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Management;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace AEGISIII
{
    /// <summary>
    /// BoostingWindow.xaml 的互動邏輯
    /// </summary>
    public partial class BoostingWindow : Window
    {
        /// <summary>
        /// Set by Save and never reset, so ShowSetting returns true if Save was clicked at least
        /// once while the dialog was open.
        /// </summary>
        private bool SaveIf;
        /// <summary>
        /// Layout factors from the caller; the window size and the content transform both use scale
        /// times DPI factor.
        /// </summary>
        private double m_dScaleX, m_dScaleY, m_dDpiFactor;
        /// <summary>
        /// Unscaled size from the XAML, kept to size the mask in ShowSetting.
        /// </summary>
        private double m_OriginWidth, m_OriginHeight;
        /// <summary>
        /// Current animation frame, from 1 to 38; it indexes the L and P image resources and
        /// AnimationNumberArray, so index 0 of that array is never shown by the tick handler.
        /// </summary>
        private int iImageNumber = 1;
        private Task m_EnumTask;
        /// <summary>
        /// 39 entries, index 0 to 38; the text at index n is shown with frame n.
        /// </summary>
        private string[] AnimationNumberArray = {"00", "01","02","03","04","05","06","07","08","09","10","11","12","13","14","15","16","17","18","19","20",
                                                "40","42","44","46","48","50","54","55","60","70","75","80","81","82","90","95","100","100"};

        /// <summary>
        /// Count of checked items, reset to zero in ShowProcessItems and moved by one on each check
        /// change.
        /// </summary>
        private int iProcessNumber;
        /// <summary>
        /// INI file with a blacklist section, keyed by executable name with the full path as value,
        /// and a Setting section.
        /// </summary>
        private string sPathBlackList = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\BRIVERIA\\AEGIS III\\BoostBL.ini";
        /// <summary>
        /// INI-format file read in ShowProcessItems: a ProcessInfo section with Count, and one
        /// ProcessInfo-i section per entry.
        /// </summary>
        private string MemoryHelperLogPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\BRIVERIA\AEGIS III\AsMemoryHelper.log";
        private String mBlackListSection = "blacklist";
        [DllImport("kernel32", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.U4)]
        static extern int GetPrivateProfileInt([MarshalAs(UnmanagedType.LPTStr)] string section,
            [MarshalAs(UnmanagedType.LPTStr)] string key, [MarshalAs(UnmanagedType.I4)] int defaultValue, [MarshalAs(UnmanagedType.LPTStr)] string filePath);
        [DllImport("kernel32", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.U4)]
        static extern uint GetPrivateProfileString([MarshalAs(UnmanagedType.LPTStr)] string section, [MarshalAs(UnmanagedType.LPTStr)] string key,
       [MarshalAs(UnmanagedType.LPTStr)] string defaultValue, StringBuilder returnValue, [MarshalAs(UnmanagedType.U4)] uint size, [MarshalAs(UnmanagedType.LPTStr)] string filePath);
        /// <summary>
        /// Executables checked at the last load or save; Cancel restores checks from it, and Save
        /// deletes file keys for items that were in it but are now unchecked.
        /// </summary>
        private List<string> BlackList = new List<String>();
        [DllImport("kernel32", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern bool WritePrivateProfileString(string section, string key, string value, string iniFilePath);

        System.Windows.Threading.DispatcherTimer animationTimer = new System.Windows.Threading.DispatcherTimer();

        /// <summary>
        /// Native enumeration, run by EnumProcess off the UI thread; its return value is not used.
        /// </summary>
        [DllImport(@".\Process\AsProcessHelper.dll")]
        internal static extern bool AP_EnumProcess(bool b);
        #region StartEndShow
        /// <summary>
        /// Scales the window and content, then fills in translated texts. Any exception is
        /// swallowed, and the steps after it are skipped.
        /// </summary>
        public BoostingWindow(double dsX, double dsY, double dDpiFactor)
        {
            try
            {
                InitializeComponent();

                m_dScaleX = dsX;
                m_dScaleY = dsY;
                m_dDpiFactor = dDpiFactor;
                m_OriginWidth = this.Width;
                m_OriginHeight = this.Height;
                // Example: a 600 by 400 window with scale 1 and DPI factor 1.25 becomes 750 by
                // 500.
                this.Width = this.Width * m_dScaleX * m_dDpiFactor;
                this.Height = this.Height * m_dScaleY * m_dDpiFactor;
                
                MainGrid.Width = this.Width;
                MainGrid.Height = this.Height;

                // Content is scaled about its own center by the same factors, so no child needs
                // resizing.
                ContentGrid.RenderTransform = new ScaleTransform(m_dScaleX * m_dDpiFactor, m_dScaleY * m_dDpiFactor, ContentGrid.Width / 2, ContentGrid.Height / 2);

                // ApplyTemplate builds the button's template first so FindName can find the
                // TextContent part; without it the lookup could return null.
                BtnYes.ApplyTemplate();
                TextBlock yesText = (TextBlock)BtnYes.Template.FindName("TextContent", BtnYes);
                yesText.Text = MultiLanguage.Translate("SAVE");

                BtnCancel.ApplyTemplate();
                TextBlock cancelText = (TextBlock)BtnCancel.Template.FindName("TextContent", BtnCancel);
                cancelText.Text = MultiLanguage.Translate("CANCEL");


                ProcessText.Text = MultiLanguage.Translate("Processing") + "...";
                SelectNote.Text = MultiLanguage.Translate("Select the apps or processes that you want to stop when you run the Free Up Memory function.");
            }
            catch
            {
            }

        }

        /// <summary>
        /// Shows the dialog modally and blocks until it closes, then returns whether Save was
        /// clicked. The mask is the unscaled size less 15 and 18, e.g. 600 by 400 gives 585 by 382.
        /// </summary>
        public bool ShowSetting(Window OwnerW)
        {
            try
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                this.Owner = OwnerW;
                UInt32 nWidth = Convert.ToUInt32(m_OriginWidth - 15);
                int nHeight = Convert.ToInt32(m_OriginHeight - 18);
                CommonFunction.SetMask(true, nWidth, nHeight);

                this.ShowInTaskbar = false;
                // Enumeration and animation start before ShowDialog so they run while the modal
                // loop is active.
                ShowProcessItem();
                this.ShowDialog();
            }
            catch (Exception m)
            {
            }

            return SaveIf;
        }
        #endregion

        private void ShowProcessItem()
        {
            try
            {
                // This call is not awaited. Enumeration runs on the thread pool while the
                // animation plays, and the list is read at the end of the first run of 38 frames
                // (about 2.85 s at 75 ms each) after enumeration finishes.
                m_EnumTask = EnumProcess();
                this.AnimationGrid.Visibility = Visibility.Visible;
                // DispatcherTimer ticks run on the UI thread, so the handler can build the list
                // directly.
                animationTimer.Tick += new EventHandler(dispatcher_tick);
                animationTimer.Interval = new TimeSpan(0, 0, 0, 0, 75);
                animationTimer.Start();
            }
            catch (Exception m)
            {
            }
        }
        
        void dispatcher_tick(object sender, EventArgs e)
        {
            // Resource keys are a letter plus the frame number, e.g. L1 to L38 and P1 to P38.
            AnimationImage.Background = this.FindResource("L" + iImageNumber.ToString()) as ImageBrush;

            AnimationImage1.Background = this.FindResource("P" + iImageNumber.ToString()) as ImageBrush;

            AnimationNumber.Text = AnimationNumberArray[iImageNumber];
            iImageNumber++;
            // The counter reaches 39 just after frame 38 is shown, which ends a run.
            if (iImageNumber == 39)
            {
                // The frame is reset so a later run starts again at frame 1; the animation plays
                // again while enumeration is still running.
                iImageNumber = 1;
                if (!m_EnumTask.IsCompleted)
                    return;
                // The timer is stopped before the list is built so the list is built only once.
                animationTimer.Stop();
                this.AnimationGrid.Visibility = Visibility.Collapsed;
                ShowProcessItems();
            }
        }

        /// <summary>
        /// Wraps the blocking native call in a task so the UI thread keeps animating. A fault would
        /// only leave a faulted task, which IsCompleted reports as completed.
        /// </summary>
        private async Task EnumProcess()
        {
            await Task.Run(() =>
            {
                AP_EnumProcess(true);

            });

        }

        /// <summary>
        /// Builds the item list from the helper log and checks the items found in the saved
        /// blacklist.
        /// </summary>
        private void ShowProcessItems()
        {
            iProcessNumber = 0;
            scrollViewerControl.Visibility = Visibility.Visible;
            // The buffers are reused for every entry; for a missing key the API writes the empty
            // default, so no value carries over from the previous entry.
            StringBuilder sbTitle = new StringBuilder(256);
            StringBuilder sbFullPath = new StringBuilder(256);
            StringBuilder sbDescription = new StringBuilder(256);
            StringBuilder sbMemoryUse = new StringBuilder(32);
            StringBuilder sbCPUUse = new StringBuilder(32);
            StringBuilder sbExeName = new StringBuilder(64);
            IniFile ini = new IniFile(sPathBlackList);
            BlackList = ini.GetKeysOnly(mBlackListSection);

            List<String> list = new List<string>();
            // Count 0, which is also the result when the file or key is missing, yields an empty
            // list.
            int count = GetPrivateProfileInt("ProcessInfo", "Count", 0, MemoryHelperLogPath);
            for (int i = 0; i < count; i++)
            {
                GetPrivateProfileString("ProcessInfo-" + i.ToString().Trim(), "Title", "", sbTitle, 256, MemoryHelperLogPath);
                GetPrivateProfileString("ProcessInfo-" + i.ToString().Trim(), "FullPath", "", sbFullPath, 256, MemoryHelperLogPath);
                // Entries whose title or path contains AEGIS (case-sensitive) are skipped before
                // their other keys are read.
                if (sbTitle.ToString().Contains("AEGIS") || sbFullPath.ToString().Contains("AEGIS")) continue;
                GetPrivateProfileString("ProcessInfo-" + i.ToString().Trim(), "MemoryUse_1000_MB", "", sbMemoryUse, 32, MemoryHelperLogPath);
                GetPrivateProfileString("ProcessInfo-" + i.ToString().Trim(), "CPUUse_1000_Percent", "", sbCPUUse, 32, MemoryHelperLogPath);
                GetPrivateProfileString("ProcessInfo-" + i.ToString().Trim(), "ExeName", "", sbExeName, 64, MemoryHelperLogPath);
                GetPrivateProfileString("ProcessInfo-" + i.ToString().Trim(), "FileDescription", "", sbDescription, 256, MemoryHelperLogPath);
                // Only the first entry per executable name is kept; e.g. three entries for the
                // same exe yield one item.
                if (list.Contains(sbExeName.ToString()))
                {
                    continue;
                }
                ProcessItem ci = new ProcessItem(sbTitle.ToString(),sbDescription.ToString(), sbFullPath.ToString(), sbExeName.ToString(), Convert.ToDouble(sbCPUUse.ToString()), Convert.ToDouble(sbMemoryUse.ToString()));
                // The handler is attached before the preset check, so each blacklisted item raises
                // ItemCheck and increments the counter.
                ci.CheckEvent += new EventHandler(ItemCheck);
                if (BlackList.Contains(sbExeName.ToString()))
                {
                    ci.ProcessCB.IsChecked = true;
                }
                list.Add(sbExeName.ToString());
                this.ProcessItemsPanel.Children.Add(ci);
            }
            
            // Those preset checks also enabled the buttons through ItemCheck; they are disabled
            // again so Save and Cancel stay off until the user changes something.
            ButtonEnable(false);
        }

        /// <summary>
        /// Raised by a ProcessItem on each check or uncheck; it reads the sender's state to step
        /// the count up or down.
        /// </summary>
        protected void ItemCheck(object sender, EventArgs e)
        {
            try
            {
                if (((ProcessItem)sender).ProcessCB.IsChecked == true)
                {
                    iProcessNumber++;
                }
                else
                {
                    iProcessNumber--;
                }
                ProcessNumbersText.Text = iProcessNumber.ToString() + " " + MultiLanguage.Translate("SELECTED PROCESSES");
                ButtonEnable(true);
            }
            catch (Exception m)
            {
            }
        }

        /// <summary>
        /// The buttons stay disabled after saving until the next change.
        /// </summary>
        private void BtnYes_Click(object sender, RoutedEventArgs e)
        {
            SaveChangeData();
            SaveIf = true;
            ButtonEnable(false);
        }

        /// <summary>
        /// Checked items are written as executable = full path; unchecked items that were in the
        /// old list have their key deleted by the null value. Keys for executables not shown in the
        /// panel stay in the file. SettingChange = 1 is written even when nothing changed.
        /// </summary>
        private void SaveChangeData()
        {
            try
            {
                List<String> list = new List<string>();
                foreach (ProcessItem a in this.ProcessItemsPanel.Children)
                {
                    if (a.ProcessCB.IsChecked == true)
                    {
                        WritePrivateProfileString(mBlackListSection, a.m_strExe, a.m_strFullPath, sPathBlackList);
                        list.Add(a.m_strExe);
                    }
                    else
                    {
                        if (BlackList.Contains(a.m_strExe))
                        {
                            WritePrivateProfileString(mBlackListSection, a.m_strExe, null, sPathBlackList);
                        }
                    }
                }
                // The saved set becomes the state that Cancel restores.
                BlackList = list;
                WritePrivateProfileString("Setting", "SettingChange", "1", sPathBlackList);
            }
            catch (Exception m)
            {
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            ReturnToBefore();
            ButtonEnable(false);
        }

        /// <summary>
        /// Resets every item's check from BlackList.
        /// </summary>
        private void ReturnToBefore()
        {
            try
            {
                // The header box is cleared first. If it was checked, its Unchecked handler clears
                // all items and the loop below then re-checks the saved ones; in the reverse order
                // the saved checks would be lost.
                ProcessCB.IsChecked = false;
                foreach (ProcessItem c in this.ProcessItemsPanel.Children)
                {
                    if (BlackList.Contains(c.m_strExe))
                    {
                        c.ProcessCB.IsChecked = true;
                    }
                    else
                    {
                        c.ProcessCB.IsChecked = false;
                    }
                }
            }
            catch (Exception m)
            {
            }
        }

        #region Yes·Cancel Button
        private void ButtonEnable(bool bEnable)
        {
            BtnYes.IsEnabled = bEnable;
            BtnCancel.IsEnabled = bEnable;
        }
        #endregion

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            // This clears the mask set in ShowSetting. Unsaved check changes are discarded; an
            // earlier save is still reported by ShowSetting.
            CommonFunction.SetMask(false, 0, 0);
            Close();
        }

        /// <summary>
        /// The header box checks every item. Items already checked raise no Checked event, so each
        /// item that changes raises ItemCheck once and the count stays correct.
        /// </summary>
        private void ProcessCB_Checked(object sender, RoutedEventArgs e)
        {
            foreach (ProcessItem a in this.ProcessItemsPanel.Children)
            {
                a.ProcessCB.IsChecked = true;
            }
        }

        /// <summary>
        /// Unchecks every item in the same way, so only items that change update the count.
        /// </summary>
        private void ProcessCB_Unchecked(object sender, RoutedEventArgs e)
        {
            foreach (ProcessItem a in this.ProcessItemsPanel.Children)
            {
                a.ProcessCB.IsChecked = false;
            }
        }
    }
}
