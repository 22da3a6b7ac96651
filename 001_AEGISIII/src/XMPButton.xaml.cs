using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace AEGISIII
{
    /// <summary>
    /// XMPButton.xaml 的互動邏輯
    /// </summary>
    public partial class XMPButton : UserControl
    {
        /// <summary>
        /// When IsEnabled is false, IsOn is not applied and BGG replaces the hidden toggle.
        /// </summary>
        public XMPButton(bool IsOn, bool IsEnabled)
        {
            try
            {
                InitializeComponent();
                MainCB.IsEnabled = IsEnabled;
                if (IsEnabled)
                {
                    MainCB.IsChecked = IsOn;
                    txName.Text = "X.M.P.";
                }
                else
                {
                    SP1.Visibility = Visibility.Hidden;
                    MainCB.Visibility = Visibility.Hidden;
                    BGG.Visibility = Visibility.Visible;
                }

            }
            catch (Exception ex)
            {
            }
        }


        private async void MainCB_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // WPF flips IsChecked before Click, so this branch means the user is switching the
                // profile on.
                if (MainCB.IsChecked == true)
                {
                    SettingWindow Win = new SettingWindow(MainWindow.RootWindow.m_ScaleX, MainWindow.RootWindow.m_ScaleY);
                    // deal with XMP: Windows restarts only once the setting is applied.
                    if (Win.ShowSetting(App.Current.MainWindow) && await FunctionSet(1))
                    {
                        // -r restarts Windows and -t 5 waits five seconds first.
                        Process.Start("shutdown", "-r -t 5");
                    }
                    else
                    {
                        // Declining the confirmation, or a setting that was not applied, puts the
                        // toggle back to its previous state.
                        MainCB.IsChecked = false;
                    }
                }
                else
                {
                    SettingWindow Win = new SettingWindow(MainWindow.RootWindow.m_ScaleX, MainWindow.RootWindow.m_ScaleY);
                    // deal with NO XMP
                    if (Win.ShowSetting(App.Current.MainWindow) && await FunctionSet(0))
                    {
                        Process.Start("shutdown", "-r -t 5");
                    }
                    else
                    {
                        MainCB.IsChecked = true;
                    }
                }

            }
            catch
            {

            }
        }


        [DllImport(@"AEGIS_III_SysModeHelper.dll")]
        static extern
          Boolean XMP_Set(int iMode);

        /// <summary>
        /// Runs the native call on a thread-pool thread so the UI thread keeps responding, and
        /// returns its result.
        /// </summary>
        private async Task<bool> FunctionSet(int iMode)
        {
            return await Task.Run(() =>
            {
                return XMP_Set(iMode);
            });
        }
    }
}
