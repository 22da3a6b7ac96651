/*
 * Shows a modal dialog that saves the current lighting settings as one of three user profiles. The
 * constructor scales the window by AuraHelper's scale and DPI factors. ShowSetting shows the
 * window and returns whether SAVE was pressed, and SaveBtn_Click records the chosen profile in
 * AuraHelper and writes the files.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AURA.AURA_Model
{
    /// <summary>
    /// SaveProfileWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SaveProfileWindow : Window
    {
        public Boolean IsSave = false;
        private double m_OriginWidth;
        private double m_OriginHeight;

        public SaveProfileWindow()
        {
            InitializeComponent();
            m_OriginWidth = this.Width;
            m_OriginHeight = this.Height;

            // Size is multiplied by the scale and the DPI factor: a 400-wide window with dScaleX
            // 1.25 and dDpiFactor 1.2 becomes 600 wide. The content is scaled the same way about
            // its centre so it fills the enlarged grid.
            this.Width = this.Width * AuraHelper.dScaleX * AuraHelper.dDpiFactor;
            this.Height = this.Height * AuraHelper.dScaleY * AuraHelper.dDpiFactor;
            MainGrid.Width = this.Width;
            MainGrid.Height = this.Height;
            ContentGrid.RenderTransform = new ScaleTransform(AuraHelper.dScaleX * AuraHelper.dDpiFactor, AuraHelper.dScaleY * AuraHelper.dDpiFactor, ContentGrid.Width / 2, ContentGrid.Height / 2);
            SetMultiLanguage();
        }
        private void SetMultiLanguage()
        {
            MultiLanguage.IniInitial("AURA");
            SaveBtn.Content = MultiLanguage.Translate("SAVE");
            CancelBtn.Content = MultiLanguage.Translate("CANCEL");
            Profile1.Content = MultiLanguage.Translate("Profile1");
            Profile2.Content = MultiLanguage.Translate("Profile2");
            Profile3.Content = MultiLanguage.Translate("Profile3");
        }
        /// <summary>
        /// 显示保存Profile窗口
        /// </summary>
        public Boolean ShowSetting()
        {
            try
            {

                this.Topmost = false;
                // ShowDialog blocks until the window closes. Any exception is swallowed, and
                // IsSave is returned as it stood.
                this.ShowDialog();

            }
            catch (Exception)
            {
            }

            return IsSave;
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // The first checked profile wins. Its index, 2 to 4, matches the cases in
            // AuraMainPage.IniPathOf, and its IsDefine flag is set in AuraIni under a section
            // named from the model and profile. The settings are then written to that profile's
            // ini.
            if (Profile1.IsChecked == true)
            {
                AuraHelper.iModeProfile = 2;
                AuraCommonFunction.WritePrivateProfileString(AuraHelper.ModelName + "Profile1", "IsDefine", "1", AuraHelper.AuraIni);
                AuraHelper.WriteAuraIniFile(AuraHelper.Profile1Ini);
            }
            else if (Profile2.IsChecked == true)
            {
                AuraHelper.iModeProfile = 3;
                AuraCommonFunction.WritePrivateProfileString(AuraHelper.ModelName + "Profile2", "IsDefine", "1", AuraHelper.AuraIni);
                AuraHelper.WriteAuraIniFile(AuraHelper.Profile2Ini);
            }
            else if (Profile3.IsChecked == true)
            {
                AuraHelper.iModeProfile = 4;
                AuraCommonFunction.WritePrivateProfileString(AuraHelper.ModelName + "Profile3", "IsDefine", "1", AuraHelper.AuraIni);
                AuraHelper.WriteAuraIniFile(AuraHelper.Profile3Ini);
            }
             
            IsSave = true;

            this.Close();

        }
    }
}
