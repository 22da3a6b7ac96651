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
        private string sExcutePath = "";
        
        #region Constructor
        /// <summary>
        /// If iIconName is not a resource key, FindResource throws and the catch leaves the icon
        /// blank. A disabled button gets neither name nor icon.
        /// </summary>
        public HWButton( string sBtnName, string iIconName, bool bIsEnable , string ExcutePath)
        {
            try
            {
                InitializeComponent();
                sExcutePath = ExcutePath;
                MainBtn.IsEnabled = bIsEnable;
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
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                // Starts the tool from its own folder and passes no arguments. Any start failure,
                // including an empty path, is swallowed.
                startInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(sExcutePath);
                startInfo.FileName = sExcutePath;
                System.Diagnostics.Process.Start(startInfo);
            }
            catch
            {

            }
        }

        #endregion
    }
}
