/*
 * Presents a toggle that switches a native mode through OC_Set in a helper DLL and shows one of
 * two caller-supplied texts for the current state. The constructor sets the initial check state
 * and text, or, when disabled, hides the switch and its panel and shows BGG instead. User clicks
 * call the native setter off the UI thread. SetButtonStatus only re-syncs the display from outside
 * and does not call the DLL.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Runtime.InteropServices;


namespace AEGISIII
{
    /// <summary>
    /// Interaction logic for OCButton.xaml
    /// </summary>
    public partial class OCButton : UserControl
    {
        /// <summary>
        /// Native entry point that takes the mode to apply; callers pass 1 for checked and 0 for
        /// unchecked, and the returned bool is never read.
        /// </summary>
        [DllImport("AEGIS_III_SysModeHelper.dll", EntryPoint = "OC_Set")]
        static extern bool OC_Set(int iMode);

        #region Parameter
        /// <summary>
        /// Text shown while checked, with m_sLow as the unchecked counterpart; both are stored even
        /// when the control is disabled.
        /// </summary>
        private string m_sHigh;
        private string m_sLow;

        #endregion

        #region Constructor
        public OCButton(bool IsOn , bool IsEnabled , string sH , string sL)
        {
            
            try
            {
                InitializeComponent();
                MainCB.IsEnabled = IsEnabled;
                m_sHigh = sH;
                m_sLow = sL;
                if (IsEnabled)
                {
                    MainCB.IsChecked = IsOn;
                    txName.Text = "Turbo Gear";
                    if (IsOn)
                    {
                        txGHZ.Text = m_sHigh;
                    }
                    else
                    {
                        txGHZ.Text = m_sLow;
                    }
                }
                else
                {
                    SP1.Visibility = Visibility.Hidden;
                    MainCB.Visibility = Visibility.Hidden;
                    BGG.Visibility = Visibility.Visible;
                }
            }
            catch (Exception)
            {
                
              
            }
        }

        #endregion

        #region Public Function

        public void SetButtonStatus( bool bStatus )
        {
            try
            {
                // Comparing a bool? with a bool makes an unset (null) IsChecked count as
                // different, so the first call always writes the state; an unchanged state returns
                // without touching the text.
                if (MainCB.IsChecked != bStatus)
                {
                    MainCB.IsChecked = bStatus;
                    txName.Text = "Turbo Gear";
                    if (bStatus)
                    {
                        txGHZ.Text = m_sHigh;
                    }
                    else
                    {
                        txGHZ.Text = m_sLow;
                    }
                }
            }
            catch
            {
                // omit
            }

        }


        #endregion

        #region UI Interaction
        private void MainCB_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The text changes at once while FunctionSet runs in the background, so the
                // display can show the new state before the native call has finished.
                if (MainCB.IsChecked == true)
                {
                    FunctionSet(1);
                    txGHZ.Text = m_sHigh;

                }
                else
                {
                    FunctionSet(0);
                    txGHZ.Text = m_sLow;
                }
            }
            catch
            {
                // omit
            }
            
            
        }

        /// <summary>
        /// Runs OC_Set on a thread-pool thread so the UI thread is not blocked; being async void,
        /// it lets MainCB_Click return before the native call ends, and the try block there does
        /// not cover that call.
        /// </summary>
        private async void FunctionSet(int iMode)
        {
            
                await Task.Run(() =>
                {
                    OC_Set(iMode);
                });

            
        }

        #endregion

       

       
    }
}
