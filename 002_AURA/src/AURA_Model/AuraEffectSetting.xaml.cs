using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AURA.AURA_Model
{
    /// <summary>
    /// The effect editor: the zone (AuraHelper.ZoneIndex), its effect and speed, its colours and
    /// seconds, with the advanced settings and the profiles one click away. OK saves to the file
    /// the next start reads and applies; the main page reloads everything from the files after.
    /// </summary>
    public partial class AuraEffectSetting : Window
    {
        /// <summary>
        /// The zones each model page shows.
        /// </summary>
        private static readonly Dictionary<string, int> ZoneCount = new Dictionary<string, int>
        {
            { "G11", 2 }, { "G12", 2 }, { "G21", 2 }, { "G20", 3 }, { "G31", 4 }, { "GT51", 4 }, { "GD30", 1 }, { "GL12CP", 1 }
        };

        /// <summary>
        /// The mode flags of which a zone has exactly one set.
        /// </summary>
        private static readonly string[] EffectFlags =
        {
            "StaticEffect", "PulseEffect", "WaveEffect", "RainbowEffect", "CometEffect", "FlashAndDashEffect",
            "StrobingEffect", "ColorCycleEffect", "MusicEffect", "TemperatureEffect", "BladeEffect"
        };

        private double m_OriginWidth;
        private double m_OriginHeigh;

        public AuraEffectSetting()
        {
            InitializeComponent();
            m_OriginWidth = Width;
            m_OriginHeigh = Height;
            Width = Width * AuraHelper.dScaleX * AuraHelper.dDpiFactor;
            Height = Height * AuraHelper.dScaleY * AuraHelper.dDpiFactor;
            MainGrid.Width = Width;
            MainGrid.Height = Height;
            ContentGrid.RenderTransform = new ScaleTransform(AuraHelper.dScaleX * AuraHelper.dDpiFactor, AuraHelper.dScaleY * AuraHelper.dDpiFactor, ContentGrid.Width / 2, ContentGrid.Height / 2);

            // Old models have the WMI effects (static, pulse, wave); the others all but wave.
            bool oldModel = AuraHelper.IsOldModel();
            foreach (RadioButton effect in EffectPanel.Children)
            {
                effect.Visibility = (effect == StaticBtn || effect == PulseBtn || (effect == WaveBtn) == oldModel) ? Visibility.Visible : Visibility.Collapsed;
            }

            SetMultiLanguage();
            int zones;
            ZoneCount.TryGetValue(AuraHelper.ModelName, out zones);
            for (int i = 1; i <= zones; i++)
            {
                ZoneCombo.Items.Add(MultiLanguage.Translate("ZONE " + i));
            }
            ZoneCombo.SelectedIndex = Math.Min(Math.Max(AuraHelper.ZoneIndex, 1), zones) - 1;
        }

        private void SetMultiLanguage()
        {
            MultiLanguage.IniInitial("AURA");
            foreach (TextBlock text in new[] { TitleText, ZoneText, EffectText, SpeedText, ColorText, SecText })
            {
                text.Text = MultiLanguage.Translate(text.Text);
            }
            foreach (ContentControl control in new ContentControl[] { StaticBtn, PulseBtn, WaveBtn, RainbowBtn, CometRadioBtn, FlashAndDashRadioBtn, StrobingBtn, ColorCycleBtn, MusicBtn, TemperatureBtn, SlowBtn, FastBtn, AdvancedBtn, SaveProfileBtn, OkBtn, CancelBtn })
            {
                control.Content = MultiLanguage.Translate((string)control.Content);
            }
        }

        /// <summary>
        /// Shows the editor modally over OwnerW, behind the host's mask.
        /// </summary>
        public void ShowSetting(Window OwnerW)
        {
            Owner = OwnerW;
            CommonFunction.SetMask(true, Convert.ToUInt32(m_OriginWidth), Convert.ToInt32(m_OriginHeigh));
            ShowDialog();
        }

        private AuraEffectUserDefine ZoneEffect
        {
            get { return AuraHelper.AuraEffectUserDefineList[AuraHelper.ZoneIndex - 1]; }
        }

        private AuraZoneData Zone
        {
            get { return AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1]; }
        }

        /// <summary>
        /// Shows the chosen zone's settings.
        /// </summary>
        private void ZoneCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ZoneCombo.SelectedIndex < 0)
                return;
            AuraHelper.ZoneIndex = ZoneCombo.SelectedIndex + 1;

            foreach (RadioButton effect in EffectPanel.Children)
            {
                effect.IsChecked = (int)typeof(AuraEffectUserDefine).GetField((string)effect.Tag).GetValue(ZoneEffect) == 1;
            }
            // Flash and dash is a comet with FlashAndDashEffect set too: its button, checked after
            // the comet's, takes the group's check.
            bool fast = ZoneEffect.PulseEffectFast == 1 || ZoneEffect.WaveEffectFast == 1;
            FastBtn.IsChecked = fast;
            SlowBtn.IsChecked = !fast;
            SecSlider.Value = Math.Max(Zone.sec, 1);
            ShowColors();
        }

        private void Effect_Click(object sender, RoutedEventArgs e)
        {
            foreach (string flag in EffectFlags)
            {
                typeof(AuraEffectUserDefine).GetField(flag).SetValue(ZoneEffect, 0);
            }
            string chosen = (string)((RadioButton)sender).Tag;
            typeof(AuraEffectUserDefine).GetField(chosen).SetValue(ZoneEffect, 1);
            if (chosen == "FlashAndDashEffect")
                ZoneEffect.CometEffect = 1;
        }

        /// <summary>
        /// The speed of pulse and wave on old models, and of every effect on the others.
        /// </summary>
        private void Speed_Click(object sender, RoutedEventArgs e)
        {
            int fast = (sender == FastBtn) ? 1 : 0;
            ZoneEffect.PulseEffectFast = ZoneEffect.WaveEffectFast = fast;
            ZoneEffect.PulseEffectSlow = ZoneEffect.WaveEffectSlow = 1 - fast;
            ZoneEffect.Speed = fast * 2;
        }

        private void SecSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (ZoneCombo.SelectedIndex >= 0)
                Zone.sec = (int)SecSlider.Value;
        }

        #region Colours
        /// <summary>
        /// One swatch per colour of the zone; clicking one edits it in the colour picker.
        /// </summary>
        private void ShowColors()
        {
            ColorPanel.Children.Clear();
            Zone.colorCount = Math.Max(Zone.colorCount, 1);
            for (int i = 0; i < Zone.colorCount; i++)
            {
                Button swatch = new Button { Width = 24, Height = 24, Margin = new Thickness(2, 0, 2, 0), Tag = i + 1, Background = new SolidColorBrush(Zone.zoneColor[i]) };
                swatch.Click += Swatch_Click;
                ColorPanel.Children.Add(swatch);
            }
            AddColorBtn.IsEnabled = Zone.colorCount < Zone.zoneColor.Length;
            RemoveColorBtn.IsEnabled = Zone.colorCount > 1;
        }

        private void Swatch_Click(object sender, RoutedEventArgs e)
        {
            Zone.colorIndex = (int)((Button)sender).Tag;
            ColorPickerWindow picker = new ColorPickerWindow();
            picker.Owner = this;
            Color picked;
            if (picker.ShowSetting(out picked))
                ShowColors();
        }

        /// <summary>
        /// A new colour starts as a copy of the last one.
        /// </summary>
        private void AddColorBtn_Click(object sender, RoutedEventArgs e)
        {
            int last = Zone.colorCount - 1;
            Zone.zoneColor[last + 1] = Zone.zoneColor[last];
            Zone.Hue[last + 1] = Zone.Hue[last];
            Zone.CirclePickerX[last + 1] = Zone.CirclePickerX[last];
            Zone.CirclePickerY[last + 1] = Zone.CirclePickerY[last];
            Zone.TrianglePickerX[last + 1] = Zone.TrianglePickerX[last];
            Zone.TrianglePickerY[last + 1] = Zone.TrianglePickerY[last];
            Zone.colorCount++;
            ShowColors();
        }

        private void RemoveColorBtn_Click(object sender, RoutedEventArgs e)
        {
            Zone.colorCount--;
            Zone.colorIndex = Math.Min(Zone.colorIndex, Zone.colorCount);
            ShowColors();
        }
        #endregion

        private void AdvancedBtn_Click(object sender, RoutedEventArgs e)
        {
            AdvancedSettingWindow advanced = new AdvancedSettingWindow();
            advanced.Owner = this;
            advanced.ShowSetting();
        }

        private void SaveProfileBtn_Click(object sender, RoutedEventArgs e)
        {
            SaveProfileWindow saveProfile = new SaveProfileWindow();
            saveProfile.Owner = this;
            saveProfile.ShowSetting();
        }

        /// <summary>
        /// Saves to the file of the profile in use (old models: AURA.ini, as the main page's Apply
        /// does) and applies.
        /// </summary>
        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            if (AuraHelper.IsOldModel())
                AuraHelper.iModeProfile = 5;
            AuraHelper.WriteAuraIniFile(AuraMainPage.IniPathOf(AuraHelper.iModeProfile));
            AuraHelper.SetBIOS_and_Logfile();
            CommonFunction.SetMask(false, 0, 0);
            Close();
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            CommonFunction.SetMask(false, 0, 0);
            Close();
        }
    }
}
