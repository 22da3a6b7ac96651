using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AURA.AURA_Model
{
    /// <summary>
    /// The effect editor: the profile, the zone (AuraHelper.ZoneIndex), its effect, speed and wave
    /// direction, its colours (or brightness level) and seconds, with the advanced settings and
    /// the profiles one click away. OK saves to the file the next start reads; the main page then
    /// reads it back and applies it; after CANCEL it only reads them back.
    /// </summary>
    public partial class AuraEffectSetting : Window
    {
        private static readonly string[] StaticPulse = { "StaticEffect", "PulseEffect" };
        private static readonly string[] StaticPulseWave = { "StaticEffect", "PulseEffect", "WaveEffect" };
        private static readonly string[] ServiceEffects =
        {
            "StaticEffect", "PulseEffect", "RainbowEffect", "CometEffect", "FlashAndDashEffect", "StrobingEffect",
            "ColorCycleEffect", "MusicEffect", "TemperatureEffect", "BladeEffect"
        };

        /// <summary>
        /// The effects each zone offers, zone 1 first: those its model's writer in AuraHelper
        /// stores and the lighting paths play. G11's zone 2 keeps only a brightness level; G31's
        /// zone 4 only its power, switched on the main page.
        /// </summary>
        private static readonly Dictionary<string, string[][]> ZoneEffects = new Dictionary<string, string[][]>
        {
            { "G11", new[] { StaticPulse, new string[0] } },
            { "G12", new[] { ServiceEffects, ServiceEffects } },
            { "G21", new[] { ServiceEffects, ServiceEffects } },
            { "G20", new[] { StaticPulseWave, StaticPulseWave, StaticPulse } },
            { "G31", new[] { StaticPulseWave, StaticPulseWave, StaticPulse } },
            { "GT51", new[] { StaticPulse, StaticPulse, StaticPulseWave, StaticPulse } },
            { "GD30", new[] { StaticPulse } }
        };

        /// <summary>
        /// The wave directions that the model's writer stores and its BIOS path and preview play.
        /// </summary>
        private static readonly Dictionary<string, string[]> WaveDirections = new Dictionary<string, string[]>
        {
            { "G20", new[] { "WaveEffectUp", "WaveEffectDown" } },
            { "G31", new[] { "WaveEffectUp", "WaveEffectDown" } },
            { "GT51", new[] { "WaveEffectUp", "WaveEffectDown", "WaveEffectTwoUp", "WaveEffectTwoDown" } }
        };

        /// <summary>
        /// The zones that keep a brightness level instead of colours, with their highest level:
        /// G11's zone 2 takes the levels its page maps (0 to 3), GT51's zones 3 and 4 a percentage.
        /// </summary>
        private static readonly Dictionary<string, int> LevelZones = new Dictionary<string, int>
        {
            { "G11 2", 3 }, { "GT51 3", 100 }, { "GT51 4", 100 }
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
        private double m_OriginHeight;

        public AuraEffectSetting()
        {
            InitializeComponent();
            m_OriginWidth = Width;
            m_OriginHeight = Height;
            Width = Width * AuraHelper.dScaleX * AuraHelper.dDpiFactor;
            Height = Height * AuraHelper.dScaleY * AuraHelper.dDpiFactor;
            MainGrid.Width = Width;
            MainGrid.Height = Height;
            ContentGrid.RenderTransform = new ScaleTransform(AuraHelper.dScaleX * AuraHelper.dDpiFactor, AuraHelper.dScaleY * AuraHelper.dDpiFactor, ContentGrid.Width / 2, ContentGrid.Height / 2);

            SetMultiLanguage();
            ShowProfiles();
            string[][] zones;
            if (ZoneEffects.TryGetValue(AuraHelper.ModelName, out zones))
            {
                for (int i = 1; i <= zones.Length; i++)
                {
                    ZoneCombo.Items.Add(MultiLanguage.Translate("ZONE " + i));
                }
            }
            ZoneCombo.SelectedIndex = Math.Min(Math.Max(AuraHelper.ZoneIndex, 1), ZoneCombo.Items.Count) - 1;
        }

        private void SetMultiLanguage()
        {
            MultiLanguage.IniInitial("AURA");
            foreach (TextBlock text in new[] { TitleText, ZoneText, ProfileText, EffectText, SpeedText, ColorText, LevelText, SecText, DirectionText })
            {
                text.Text = MultiLanguage.Translate(text.Text);
            }
            foreach (ContentControl control in new ContentControl[] { StaticBtn, PulseBtn, WaveBtn, RainbowBtn, CometRadioBtn, FlashAndDashRadioBtn, StrobingBtn, ColorCycleBtn, MusicBtn, TemperatureBtn, BladeBtn, SlowBtn, FastBtn, UpBtn, DownBtn, TwoUpBtn, TwoDownBtn, AdvancedBtn, SaveProfileBtn, OkBtn, CancelBtn })
            {
                control.Content = MultiLanguage.Translate((string)control.Content);
            }
        }

        /// <summary>
        /// Default 1, Default 2 and each profile that SaveProfileWindow has saved (IsDefine=1 in
        /// AURA.ini), tagged with its AuraHelper.ModeProfile; the one in use is selected.
        /// </summary>
        private void ShowProfiles()
        {
            ProfileCombo.Items.Clear();
            for (int profile = (int)AuraHelper.ModeProfile.Default1; profile <= (int)AuraHelper.ModeProfile.Profile3; profile++)
            {
                string name = ((AuraHelper.ModeProfile)profile).ToString();
                if (profile >= (int)AuraHelper.ModeProfile.Profile1 && AuraCommonFunction.GetPrivateProfileInt(AuraHelper.ModelName + name, "IsDefine", 0, AuraHelper.AuraIni) != 1)
                    continue;
                ComboBoxItem item = new ComboBoxItem { Content = MultiLanguage.Translate(name), Tag = profile };
                ProfileCombo.Items.Add(item);
                if (profile == AuraHelper.iModeProfile)
                    ProfileCombo.SelectedItem = item;
            }
        }

        /// <summary>
        /// Shows the editor modally over OwnerW, behind the host's mask. True when OK saved.
        /// </summary>
        public bool ShowSetting(Window OwnerW)
        {
            Owner = OwnerW;
            CommonFunction.SetMask(true, Convert.ToUInt32(m_OriginWidth), Convert.ToInt32(m_OriginHeight));
            return ShowDialog() == true;
        }

        /// <summary>
        /// Reads the chosen profile's file into the editor; OK saves and applies it.
        /// </summary>
        private void ProfileCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem item = ProfileCombo.SelectedItem as ComboBoxItem;
            if (item == null || (int)item.Tag == AuraHelper.iModeProfile)
                return;
            AuraHelper.iModeProfile = (int)item.Tag;
            AuraHelper.ReadAuraIniFile();
            ZoneCombo_SelectionChanged(ZoneCombo, null);
        }

        private AuraEffectUserDefine ZoneEffect
        {
            get { return AuraHelper.AuraEffectUserDefineList[AuraHelper.ZoneIndex - 1]; }
        }

        private AuraZoneData Zone
        {
            get { return AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1]; }
        }

        private static int Flag(AuraEffectUserDefine zoneEffect, string flag)
        {
            return (int)typeof(AuraEffectUserDefine).GetField(flag).GetValue(zoneEffect);
        }

        private static void SetFlag(AuraEffectUserDefine zoneEffect, string flag, int value)
        {
            typeof(AuraEffectUserDefine).GetField(flag).SetValue(zoneEffect, value);
        }

        /// <summary>
        /// Shows the chosen zone's effects and settings: a level instead of colours where the zone
        /// keeps one.
        /// </summary>
        private void ZoneCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ZoneCombo.SelectedIndex < 0)
                return;
            AuraHelper.ZoneIndex = ZoneCombo.SelectedIndex + 1;

            string[] effects = ZoneEffects[AuraHelper.ModelName][AuraHelper.ZoneIndex - 1];
            foreach (RadioButton effect in EffectPanel.Children)
            {
                effect.Visibility = effects.Contains((string)effect.Tag) ? Visibility.Visible : Visibility.Collapsed;
                effect.IsChecked = Flag(ZoneEffect, (string)effect.Tag) == 1;
            }
            EffectText.Visibility = SpeedText.Visibility = SpeedPanel.Visibility = effects.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
            // Flash and dash is a comet with FlashAndDashEffect set too: its button, checked after
            // the comet's, takes the group's check.
            bool fast = ZoneEffect.PulseEffectFast == 1 || ZoneEffect.WaveEffectFast == 1 || ZoneEffect.Speed < 0;
            FastBtn.IsChecked = fast;
            SlowBtn.IsChecked = !fast;
            SecSlider.Value = Math.Max(Zone.sec, 1);

            int maxLevel;
            bool level = LevelZones.TryGetValue(AuraHelper.ModelName + " " + AuraHelper.ZoneIndex, out maxLevel);
            ColorText.Visibility = ColorRow.Visibility = level ? Visibility.Collapsed : Visibility.Visible;
            LevelText.Visibility = LevelGrid.Visibility = level ? Visibility.Visible : Visibility.Collapsed;
            if (level)
            {
                LevelSlider.Maximum = maxLevel;
                LevelSlider.Value = Zone.BrightnessLevel;
            }
            else
                ShowColors();
            ShowDirections();
        }

        private void Effect_Click(object sender, RoutedEventArgs e)
        {
            foreach (string flag in EffectFlags)
            {
                SetFlag(ZoneEffect, flag, 0);
            }
            string chosen = (string)((RadioButton)sender).Tag;
            SetFlag(ZoneEffect, chosen, 1);
            if (chosen == "FlashAndDashEffect")
                ZoneEffect.CometEffect = 1;
            // The chosen effect runs at the speed shown.
            Speed_Click(FastBtn.IsChecked == true ? FastBtn : SlowBtn, e);
            ShowDirections();
        }

        /// <summary>
        /// The speed of pulse and wave on old models, and of every effect on the others, where
        /// Speed is a duration: -2 fast, 0 medium, 2 slow.
        /// </summary>
        private void Speed_Click(object sender, RoutedEventArgs e)
        {
            int fast = (sender == FastBtn) ? 1 : 0;
            ZoneEffect.PulseEffectFast = ZoneEffect.WaveEffectFast = fast;
            ZoneEffect.PulseEffectSlow = ZoneEffect.WaveEffectSlow = 1 - fast;
            ZoneEffect.Speed = 2 - fast * 4;
        }

        /// <summary>
        /// A wave zone offers its model's directions with one of them set, the first if none is.
        /// </summary>
        private void ShowDirections()
        {
            string[] directions;
            if (ZoneEffect.WaveEffect != 1 || WaveBtn.Visibility != Visibility.Visible || !WaveDirections.TryGetValue(AuraHelper.ModelName, out directions))
                directions = new string[0];
            DirectionText.Visibility = DirectionPanel.Visibility = directions.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
            foreach (RadioButton direction in DirectionPanel.Children)
            {
                direction.Visibility = directions.Contains((string)direction.Tag) ? Visibility.Visible : Visibility.Collapsed;
            }
            if (directions.Length > 0)
                SetDirection(directions.FirstOrDefault(flag => Flag(ZoneEffect, flag) == 1) ?? directions[0]);
        }

        private void Direction_Click(object sender, RoutedEventArgs e)
        {
            SetDirection((string)((RadioButton)sender).Tag);
        }

        private void SetDirection(string chosen)
        {
            foreach (RadioButton direction in DirectionPanel.Children)
            {
                SetFlag(ZoneEffect, (string)direction.Tag, (string)direction.Tag == chosen ? 1 : 0);
                direction.IsChecked = (string)direction.Tag == chosen;
            }
        }

        private void LevelSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (ZoneCombo.SelectedIndex < 0 || LevelGrid.Visibility != Visibility.Visible)
                return;
            Zone.BrightnessLevel = (int)LevelSlider.Value;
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
            // G11's writer stores one colour.
            AddColorBtn.IsEnabled = Zone.colorCount < (AuraHelper.ModelName == "G11" ? 1 : Zone.zoneColor.Length);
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
            if (saveProfile.ShowSetting())
                ShowProfiles();
        }

        /// <summary>
        /// Saves to the file of the profile in use (old models: AURA.ini, as the main page's Apply
        /// does); the main page reads it back and applies it.
        /// </summary>
        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            if (AuraHelper.IsOldModel())
                AuraHelper.iModeProfile = 5;
            AuraHelper.WriteAuraIniFile(AuraMainPage.IniPathOf(AuraHelper.iModeProfile));
            CommonFunction.SetMask(false, 0, 0);
            DialogResult = true;
        }

        /// <summary>
        /// Drops the edits: the main page reads the profile in use and its file again.
        /// </summary>
        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            CommonFunction.SetMask(false, 0, 0);
            Close();
        }
    }
}
