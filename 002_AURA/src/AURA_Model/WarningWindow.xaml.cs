/*
 * Shows a modal warning when a lighting change is refused because of the overclock effect setting.
 * It is scaled like the other dialogs and can dim its owner with a mask while open. Its result is
 * always false, since SaveIf is only ever set to false.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AURA.AURA_Model
{
    /// <summary>
    /// WarningWindow.xaml 的交互逻辑
    /// </summary>
    public partial class WarningWindow : Window
    {
        bool SaveIf = false;
        bool IfSetMask;
        private double m_OriginWidth;
        private double m_OriginHeight;

        public WarningWindow()
        {
            InitializeComponent();
            m_OriginWidth = this.Width;
            m_OriginHeight = this.Height;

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
            YesBtn.Content = MultiLanguage.Translate("Yes");
            WarningTitle.Text = MultiLanguage.Translate("Warning!");
            WarningContent.Text = MultiLanguage.Translate("To change LED effects, please go to the settings page and change the Overclock Effect from <Repeat> to <On> or <Off> in the menu.");
        }
        /// <summary>
        /// 显示Warning
        /// </summary>
        /// <param name="OwnerW">原窗体</param>
        /// <param name="Set">是否需要Mask</param>
        public Boolean ShowSetting(Window OwnerW,Boolean Set)
        {
            // With Set true the window centres on OwnerW and the mask is set before showing. Any
            // exception in here is swallowed, and SaveIf is returned.
            try
            {
                IfSetMask = Set;
                if (IfSetMask)
                {
                    this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    this.Owner = OwnerW;
                    // The mask is sized from the window's size before scaling, rounded to whole
                    // numbers by Convert.
                    uint OriginWidth = Convert.ToUInt32(m_OriginWidth);
                    int OriginHeight = Convert.ToInt32(m_OriginHeight);

                    CommonFunction.SetMask(true, OriginWidth, OriginHeight);
                }

                this.Topmost = false;
                this.ShowDialog();
                // However the window was closed, the mask set above is cleared.
                if (IfSetMask)
                {
                    CommonFunction.SetMask(false, 0, 0);
                }
            }
            catch (Exception)
            {
            }

            return SaveIf;
        }

        private void YesBtn_Click(object sender, RoutedEventArgs e)
        {
            // ShowSetting clears the mask once the window has closed.
            SaveIf = false;
            this.Close();
        }
    }
}
