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
        private string sExecutePath = "";
        private string sExecuteCommand = "";

        #region Constructor
        /// <summary>
        /// If sIconName is not a resource key, FindResource throws and the catch leaves the icon
        /// blank, with the name already set. A disabled button gets neither name nor icon.
        /// </summary>
        public SWButton( string sBtnName , string sIconName  , bool bIsEnable , string ExecutePath , string Commandline = "")
        {
            try
            {
                InitializeComponent();
               
                MainBtn.IsEnabled = bIsEnable;
                sExecutePath = ExecutePath;
                sExecuteCommand = Commandline;
                if (bIsEnable)
                {   
                    
                    BtnName.Text = sBtnName;
                    Icon.Background = this.FindResource(sIconName) as ImageBrush;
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
                startInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(sExecutePath);
                startInfo.FileName = sExecutePath;
                startInfo.Arguments = sExecuteCommand;
                Process.Start(startInfo);
            }
            catch
            {

            }
        }

        #endregion
    }
}
