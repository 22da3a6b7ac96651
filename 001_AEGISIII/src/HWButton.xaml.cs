using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Interop;
using System.IO;

namespace AEGISIII
{
    /// <summary>
    /// Interaction logic for HWButton.xaml
    /// </summary>
    public partial class HWButton : UserControl
    {
        private string sExecutePath = "";
        
        #region Constructor
        /// <summary>
        /// If sIconName is not a resource key, FindResource throws and the catch leaves the icon
        /// blank. A disabled button gets neither name nor icon.
        /// </summary>
        public HWButton( string sBtnName, string sIconName, bool bIsEnable , string ExecutePath)
        {
            try
            {
                InitializeComponent();
                sExecutePath = ExecutePath;
                MainBtn.IsEnabled = bIsEnable;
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
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                // Starts the tool from its own folder and passes no arguments. Any start failure,
                // including an empty path, is swallowed.
                startInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(sExecutePath);
                startInfo.FileName = sExecutePath;
                System.Diagnostics.Process.Start(startInfo);
            }
            catch
            {

            }
        }

        #endregion
    }
}
