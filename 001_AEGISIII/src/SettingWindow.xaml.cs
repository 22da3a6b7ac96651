using System;
using System.Windows;
using System.Windows.Media;

namespace AEGISIII
{
    /// <summary>
    /// The confirmation before XMP is switched and the machine restarts.
    /// </summary>
    public partial class SettingWindow : Window
    {
        private bool m_bConfirmed = false;
        private double m_OriginWidth;
        private double m_OriginHeight;

        public SettingWindow(double dsX, double dsY)
        {
            InitializeComponent();

            // The mask in ShowSetting takes the unscaled size, as the other dialogs do.
            m_OriginWidth = Width;
            m_OriginHeight = Height;
            Width = Width * dsX;
            Height = Height * dsY;
            MainGrid.Width = Width;
            MainGrid.Height = Height;
            ContentGrid.RenderTransform = new ScaleTransform(dsX, dsY, ContentGrid.Width / 2, ContentGrid.Height / 2);

            MessageText.Text = MultiLanguage.Translate("The system will restart to apply the X.M.P. setting. Continue?");
            BtnYes.Content = MultiLanguage.Translate("YES");
            BtnCancel.Content = MultiLanguage.Translate("CANCEL");
        }

        /// <summary>
        /// Shows the dialog over OwnerW; true only when the user confirms.
        /// </summary>
        public bool ShowSetting(Window OwnerW)
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Owner = OwnerW;
            CommonFunction.SetMask(true, Convert.ToUInt32(m_OriginWidth - 10), Convert.ToInt32(m_OriginHeight - 10));
            ShowDialog();
            return m_bConfirmed;
        }

        private void BtnYes_Click(object sender, RoutedEventArgs e)
        {
            m_bConfirmed = true;
            CommonFunction.SetMask(false, 0, 0);
            Close();
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            CommonFunction.SetMask(false, 0, 0);
            Close();
        }
    }
}
