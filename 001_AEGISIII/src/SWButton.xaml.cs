using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Diagnostics;
using System.IO;

namespace AEGISIII
{
    /// <summary>
    /// SWButton.xaml 的互動邏輯
    /// </summary>
    public partial class SWButton : UserControl
    {
        private string sExcutePath = "";
        private string sExcuteCommand = "";

        #region Constructor
        /// <summary>
        /// If iIconName is not a resource key, FindResource throws and the catch leaves the icon
        /// blank, with the name already set. A disabled button gets neither name nor icon.
        /// </summary>
        public SWButton( string sBtnName , string iIconName  , bool bIsEnable , string ExcutePath , string Commandline = "")
        {
            try
            {
                InitializeComponent();
               
                MainBtn.IsEnabled = bIsEnable;
                sExcutePath = ExcutePath;
                sExcuteCommand = Commandline;
                if (bIsEnable)
                {   
                    
                    BtnName.Text = sBtnName;
                    ImageBrush myBrush = this.FindResource(iIconName) as ImageBrush;
                    Icon.Background = myBrush;
                }
             }
            catch
            {
                // omit
            }
        }
        #endregion


        #region UI Interaction

        private void MainBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Use ProcessStartInfo class
                ProcessStartInfo startInfo = new ProcessStartInfo();
                // The working directory is the program's own folder, so relative paths it uses
                // resolve there. Any start failure, including an empty path, is swallowed.
                startInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(sExcutePath);
                startInfo.FileName = sExcutePath;
                startInfo.Arguments = sExcuteCommand;
                Process.Start(startInfo);
            }
            catch
            {

            }
        }

        #endregion
    }
}
