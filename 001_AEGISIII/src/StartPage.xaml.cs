/*
 * Shows a splash window whose loading percentage steps through a fixed table on a DispatcherTimer,
 * after first registering a logon scheduled task for the helper executable. The constructor scales
 * the window and its content by the per-axis scale times the DPI factor. ShowSetting then
 * registers the task, starts the timer and blocks in ShowDialog until dispatcher_tick closes the
 * window. GetUserGroupID resolves a name through LookupAccountSid into the shared static sGroupID,
 * which SetScheduleAndRunService reads right after calling it.
 */
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;


namespace AEGISIII
{
    /// <summary>
    /// Interaction logic for StartPage.xaml
    /// </summary>
    public partial class StartPage : Window
    {
        #region Parameter
        // Call Windows API to get Administrator group for set Schedule of SysMode.exe
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool LookupAccountSid(
                string lpSystemName,
                [MarshalAs(UnmanagedType.LPArray)] byte[] Sid,
                StringBuilder lpName,
                ref uint cchName,
                StringBuilder ReferencedDomainName,
                ref uint cchReferencedDomainName,
                out SID_NAME_USE peUse);

        private const int NO_ERROR = 0;
        /// <summary>
        /// Win32 error code that LookupAccountSid reports through GetLastError when a name buffer
        /// is too small; GetUserGroupID retries only on this code.
        /// </summary>
        private const int ERROR_INSUFFICIENT_BUFFER = 122;

        /// <summary>
        /// Mirrors the Win32 SID_NAME_USE values starting at 1, so the out parameter of
        /// LookupAccountSid marshals to the matching member.
        /// </summary>
        private enum SID_NAME_USE
        {
            SidTypeUser = 1,
            SidTypeGroup,
            SidTypeDomain,
            SidTypeAlias,
            SidTypeWellKnownGroup,
            SidTypeDeletedAccount,
            SidTypeInvalid,
            SidTypeUnknown,
            SidTypeComputer
        }

        DispatcherTimer animationTimer = new DispatcherTimer();

        /// <summary>
        /// Timer interval in milliseconds; ShowSetting doubles it to 40 when a process launch is
        /// requested.
        /// </summary>
        int LoadingTime = 20;
        /// <summary>
        /// Index of the next AnimationNumberArray entry to show; because it starts at 1, the "00"
        /// entry is never displayed.
        /// </summary>
        int iImageNumber = 1;

        /// <summary>
        /// Static so the static GetUserGroupID can hand its result to SetScheduleAndRunService; it
        /// keeps the last lookup's result across instances.
        /// </summary>
        private static string sGroupID;
        private Double m_dScaleX;
        private Double m_dScaleY;
        private Double m_dDpiFactor;
        private double m_OriginWidth;
        private double m_OriginHeight;
        private bool SaveIf = false;

        // The animation value was capture by the AEGIS III animation, 
        // programm will shaw the value by every 20ms.
        string[] AnimationNumberArray = new string[]{ "00", "01", "02", "03", "04", "05", "06", "07", 
                                                      "08", "09", "10", "11", "12", "13", "14", "15", 
                                                      "16", "16", "16", "16", "16", "16", "16", "16", // The flickr mode is too fast
                                                      "61", "62", "63", "64", "64", "62", "65", "66", 
                                                      "66", "67", "67", "68", "58", "68", "80", "81", 
                                                      "82", "91","100", "100","100","100","100","100", 
                                                      "100","100","100"};


        #endregion

        #region Constructor
        public StartPage(double dsX , double dsY , double dDpiFactor )
        {
            try
            {

                InitializeComponent();
                m_dScaleX = dsX;
                m_dScaleY = dsY;
                m_dDpiFactor = dDpiFactor;

                m_OriginWidth = this.Width;
                m_OriginHeight = this.Height;
                // Each side is scaled by the combined factor, e.g. a 600-wide window with scale
                // 1.5 and DPI factor 1.0 becomes 900, while the unscaled sizes stay in
                // m_OriginWidth and m_OriginHeight.
                this.Width = this.Width * m_dScaleX * m_dDpiFactor;
                this.Height = this.Height * m_dScaleY * m_dDpiFactor;
                MainGrid.Width = this.Width;
                MainGrid.Height = this.Height;


                // ContentGrid keeps its layout size and is scaled visually by the same factors
                // about its centre, so its children fill the enlarged MainGrid without a new
                // layout.
                ContentGrid.RenderTransform = new ScaleTransform(m_dScaleX * m_dDpiFactor, m_dScaleY * m_dDpiFactor, ContentGrid.Width / 2, ContentGrid.Height / 2);
            }
            catch
            {
                // omit
            }

        }

        #endregion

        #region Public Function
        public bool ShowSetting( string strRootPath ,bool IsLaunchProcess)
        {
            try
            {
              

                // The helper's logon task is registered once, under the install folder.
                SetScheduleAndRunService(strRootPath);

                WindowStartupLocation = WindowStartupLocation.CenterScreen;
                ShowInTaskbar = false;
                // Doubling the interval makes the 50 ticks take about 2000 ms instead of about
                // 1000 ms.
                if( IsLaunchProcess == true )
                LoadingTime= LoadingTime*2; // The animation had n't be completed when system launch process.

                animationTimer.Tick += new System.EventHandler(dispatcher_tick);
                animationTimer.Interval = new TimeSpan(0, 0, 0, 0, LoadingTime);
                animationTimer.Start();
                // ShowDialog blocks until dispatcher_tick closes the window, so SaveIf is returned
                // only after the animation ends; an exception raised earlier returns its current
                // value at once.
                ShowDialog();
            }
            catch (Exception)
            {


            }
            return SaveIf;

        }

        #endregion

        #region Private Function

        private static void GetUserGroupID()
        {
            StringBuilder ReferencedDomainName = new StringBuilder();
            // A new StringBuilder has a small default capacity, so the first call normally fails
            // with ERROR_INSUFFICIENT_BUFFER and writes the needed lengths into the cch variables.
            uint cchReferencedDomainName = (uint)ReferencedDomainName.Capacity;

            StringBuilder lpName = new StringBuilder();
            uint cchName = (uint)lpName.Capacity;

            SID_NAME_USE peUse;
            byte[] Sid = new byte[] { 0x01, 0x02, 0x00, 0x00, 0x00, 0x00, 0x00, 0x05, 0x20, 0x00, 0x00, 0x00, 0x21, 0x02, 0x00, 0x00 };
            
            // Two-call pattern: the retry runs only when the first call failed because a buffer
            // was too small; any other failure skips the retry.
            if (LookupAccountSid(null,
                    Sid,
                    ReferencedDomainName,
                    ref cchReferencedDomainName,
                    lpName,
                    ref cchName,
                    out peUse) == false &&
                Marshal.GetLastWin32Error() == ERROR_INSUFFICIENT_BUFFER)
            {
                // Each builder grows to the character count reported by the first call before the
                // retry.
                ReferencedDomainName.EnsureCapacity((int)cchReferencedDomainName);
                lpName.EnsureCapacity((int)cchName);
                
                if (LookupAccountSid(null,
                        Sid,
                        ReferencedDomainName,
                        ref cchReferencedDomainName,
                        lpName,
                        ref cchName,
                        out peUse) == false)
                {

                    Marshal.GetLastWin32Error();
                }             
            }
            // Stores the builder's text whether or not the retry succeeded; the caller uses it
            // without checking.
            sGroupID = ReferencedDomainName.ToString();
        }

        private void SetScheduleAndRunService( string strRootPath )
        {
            try
            {
                // Disposing the TaskService releases the Task Scheduler connection, and any
                // failure during registration is swallowed so the splash still shows.
                using (TaskService ts = new TaskService())
                {
                    TaskDefinition td = ts.NewTask();
                    string sTaskName = @"BRIVERIA\AEGIS III SysInfo Helper";
                    string sProcPath = strRootPath + @"\AEGIS_III_SysMode.exe";

                    // Registration happens only when no task exists under this name, so an
                    // existing task keeps its old path and settings even if strRootPath changes.
                    if (ts.GetTask(sTaskName) == null)
                    {
                        GetUserGroupID();

                        // The path is quoted so that an install folder containing spaces stays a
                        // single executable path; the helper receives the -boot argument at each
                        // user logon.
                        string path = "\"" + sProcPath + "\"";
                        td.Triggers.Add(new LogonTrigger());
                        td.Actions.Add(new ExecAction(path, "-boot", null));
                        td.Principal.GroupId = sGroupID;
                        // The highest run level lets the task run elevated for the group set on
                        // the line above.
                        td.Principal.RunLevel = TaskRunLevel.Highest;
                        ts.RootFolder.RegisterTaskDefinition(sTaskName, td);
                    }

                }
            }
            catch 
            {
                 // omit
            }
        }

        private void dispatcher_tick(object sender, EventArgs e)
        {

            

            // The table has 51 entries, indices 0 to 50. At index 50 the timer stops and the
            // window closes, yet the text below is still set once more with the "100" entry. At 20
            // ms per tick, ticks 1 through 50 take about one second.
            if (iImageNumber == 50)
            {
                animationTimer.Stop();
                this.Close();

            }
            // For example, index 10 shows the translated word followed by "...10%".
            LoadText.Text = MultiLanguage.Translate("Loading") + "..." + AnimationNumberArray[iImageNumber] + "%";
            iImageNumber = iImageNumber + 1;
        }
        #endregion


        #region User Interaction

        #endregion


        
    }
}
