/*
 * Drives a modal window for advanced lighting options: per-zone color calibration sliders, boot,
 * sleep, shut-down, awake and overclock effect boxes, a master lighting switch, and an AURA Sync
 * tab listing other devices. The constructor scales the window and loads the controls from
 * AuraHelper's shared static settings, and it builds the sync device tiles only when
 * AuraMainPage.LightSvr exists. Most check-box handlers write AuraHelper or LightSvr state as soon
 * as they fire and enable OK. The slider tunes are copied only on OK, which also writes the ini
 * files and calls AuraHelper.SetBIOS_and_Logfile. CheckOthersBox keeps the master switch in step
 * with the individual effect boxes.
 */
namespace AURA.AURA_Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Interaction logic for AdvancedSettingWindow.xaml
    /// </summary>
    public partial class AdvancedSettingWindow : Window
    {
        /// <summary>
        /// Returned by ShowSetting; set to true only in OkBtn_Click and to false in CloseBtn_Click,
        /// so closing the window any other way returns its default of false.
        /// </summary>
        bool SaveIf;
        /// <summary>
        /// m_OriginWidth and m_OriginHeight hold the window size from XAML before SetScale enlarges
        /// it.
        /// </summary>
        double m_OriginWidth;
        double m_OriginHeight;
        private Thread myApplyThread;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedSettingWindow" /> class.
        /// </summary>
        public AdvancedSettingWindow()
        {
            // SetScale reads the Width and Height from XAML, so it must run after
            // InitializeComponent. The sync list is built only when a light service exists,
            // because InitialSyncDevList reads AuraMainPage.LightSvr without a null check.
            this.InitializeComponent();
            this.SetScale();
            this.InitialAdvancedSettingUI();
            this.SetMultiLanguage();
            if (AuraMainPage.LightSvr != null)
            {
                this.InitialSyncDevList();
            }
        }

        /// <summary>
        /// Sets the multi language.
        /// </summary>
        private void SetMultiLanguage()
        {
            // Runs before every Translate call below.
            MultiLanguage.IniInitial("AURA");

            // Button
            OkBtn.Content = MultiLanguage.Translate("OK");
            CancelBtn.Content = MultiLanguage.Translate("CANCEL");

            // Text
            Zone1Text.Text = MultiLanguage.Translate("ZONE 1");
            Zone2Text.Text = MultiLanguage.Translate("ZONE 2");
            Zone3Text.Text = MultiLanguage.Translate("ZONE 3");
            Zone4Text.Text = MultiLanguage.Translate("ZONE 4");

            // The two section captions are wrapped in square brackets around the translated text.
            ColorCalibrationText.Text = "[ " + MultiLanguage.Translate("COLOR CALIBRATION") + " ]";
            OnetimeBtn.Content = MultiLanguage.Translate("One time");
            RepeatBtn.Content = MultiLanguage.Translate("Repeat");

            OCText.Text = MultiLanguage.Translate("OVERCLOCK EFFECT");
            BootText.Text = MultiLanguage.Translate("BOOT EFFECT");
            LightingSwitchText.Text = MultiLanguage.Translate("LIGHTING SWITCH");

            AwakeText.Text = MultiLanguage.Translate("AWAKE");
            SleepText.Text = MultiLanguage.Translate("SLEEPING");
            ShutDownText.Text = MultiLanguage.Translate("SHUT DOWN");

            SelectSyncDeviceText.Text = MultiLanguage.Translate("SELECT THE AURA SYNC COMPATIBLE DEVICES TO SYNC");

            SyncText.Text = "[ " + MultiLanguage.Translate("SYNC SETTINGS") + " ]";

            // Tab Header
            General_Tab.Header = MultiLanguage.Translate("GENERAL");
            AURASync_Tab.Header = MultiLanguage.Translate("AURA SYNC");
            Advanced_Tab.Header = MultiLanguage.Translate("ADVANCED");
        }

        /// <summary>
        /// Sets the scale.
        /// </summary>
        private void SetScale()
        {
            // The unscaled size is stored before the window is resized.
            this.m_OriginWidth = this.Width;
            this.m_OriginHeight = this.Height;
            // Window size is the XAML size times the model scale times the DPI factor; for
            // example, a width of 800 with dScaleX 1.25 and dDpiFactor 1.0 becomes 1000.
            this.Width = this.Width * AuraHelper.dScaleX * AuraHelper.dDpiFactor;
            this.Height = this.Height * AuraHelper.dScaleY * AuraHelper.dDpiFactor;
            this.MainGrid.Width = this.Width;
            this.MainGrid.Height = this.Height;
            // The content grid is scaled by the same factors about its own center, so the XAML
            // layout grows with the window and is not reflowed.
            this.ContentGrid.RenderTransform = new System.Windows.Media.ScaleTransform(AuraHelper.dScaleX * AuraHelper.dDpiFactor, AuraHelper.dScaleY * AuraHelper.dDpiFactor, this.ContentGrid.Width / 2, this.ContentGrid.Height / 2);
        }

        /// <summary>
        /// Initials the advanced setting UI.
        /// </summary>
        private void InitialAdvancedSettingUI()
        {
            // ZoneIndex is 1-based, so the awake switch reflects the Power flag of the current
            // zone's entry; the Power handlers later write every entry alike.
            PowerSwitcher.IsChecked = (AuraHelper.AuraEffectUserDefineList[AuraHelper.ZoneIndex - 1].Power == 1) ? true : false;

            // SyncEffectBtn setting
            SyncEffectBtn.IsChecked = AuraHelper.SyncAll == 0 ? false : SyncEffectBtn.IsChecked;

            if (!AuraHelper.IsOldModel())
            {
                // On newer models, each effect box takes its state from GeneralEffect. Boxes whose
                // key is missing keep their XAML state.
                var checkBoxList = General_WrapPanel.Children.OfType<CheckBox>();
                foreach (CheckBox item in checkBoxList)
                {
                    // The box name minus "Btn" is the settings key, e.g. "SleepEffectBtn" becomes
                    // "SleepEffect", the same rule the effect handlers use when they write the
                    // value back.
                    string effect = item.Name.Replace("Btn", string.Empty);
                    if (AuraHelper.GeneralEffect.ContainsKey(effect))
                    {
                        // The stored 1 or 0 becomes checked or unchecked.
                        item.IsChecked = Convert.ToBoolean(AuraHelper.GeneralEffect[effect]);
                    }
                }
            }
            else
            {
                BootEffectBtn.IsChecked = AuraHelper.BootEffect == 1 ? true : false;
            }

            // The master switch starts off only when all five effect boxes are off; in any other
            // case it keeps its XAML state.
            if (BootEffectBtn.IsChecked == false && PowerSwitcher.IsChecked == false && SleepEffectBtn.IsChecked == false && ShutDownEffectBtn.IsChecked == false && OverClockEffectBtn.IsChecked == false)
            {
                LightingSwitcher.IsChecked = false;
            }

            // Slider setting
            this.SliderZone1.Value = AuraHelper.ColorDataClassList[0].tune;
            this.SliderZone2.Value = AuraHelper.ColorDataClassList[1].tune;
            this.SliderZone3.Value = AuraHelper.ColorDataClassList[2].tune;
            this.SliderZone4.Value = AuraHelper.ColorDataClassList[3].tune;
            // Hides the options a board model lacks; models not listed keep the XAML layout.
            // Hidden keeps the control's space in the layout, while Collapsed gives it up.
            switch (AuraHelper.ModelName)
            {
                // G11 has no boot or overclock options and calibrates only zones 1 and 2.
                case "G11":
                    BootText.Visibility = Visibility.Hidden;
                    BootEffectBtn.Visibility = Visibility.Hidden;
                    OCText.Visibility = Visibility.Hidden;
                    OverClockEffectBtn.Visibility = Visibility.Hidden;
                    OnetimeBtn.Visibility = Visibility.Hidden;
                    RepeatBtn.Visibility = Visibility.Hidden;
                    CalibrateZone3.Visibility = Visibility.Hidden;
                    CalibrateZone4.Visibility = Visibility.Hidden;
                    break;

                case "G20":
                    OCText.Visibility = Visibility.Hidden;
                    OverClockEffectBtn.Visibility = Visibility.Hidden;
                    OnetimeBtn.Visibility = Visibility.Hidden;
                    RepeatBtn.Visibility = Visibility.Hidden;
                    CalibrateZone4.Visibility = Visibility.Hidden;
                    break;

                case "G31":
                    CalibrateZone4.Visibility = Visibility.Hidden;
                    break;

                case "GD30":
                    OCText.Visibility = Visibility.Hidden;
                    OverClockEffectBtn.Visibility = Visibility.Hidden;
                    OnetimeBtn.Visibility = Visibility.Hidden;
                    RepeatBtn.Visibility = Visibility.Hidden;
                    CalibrateZone2.Visibility = Visibility.Hidden;
                    CalibrateZone3.Visibility = Visibility.Hidden;
                    CalibrateZone4.Visibility = Visibility.Hidden;
                    break;

                // G12 and G21 differ only in the overclock caption and box, which G12 collapses
                // and G21 shows.
                case "G12":
                    BootText.Visibility = Visibility.Visible;
                    BootEffectBtn.Visibility = Visibility.Visible;
                    OnetimeBtn.Visibility = Visibility.Hidden;
                    OCText.Visibility = Visibility.Collapsed;
                    OverClockEffectBtn.Visibility = Visibility.Collapsed;
                    AwakeText.Visibility = Visibility.Visible;
                    PowerSwitcher.Visibility = Visibility.Visible;
                    AwakeBtn.Visibility = Visibility.Hidden;
                    SleepBtn.Visibility = Visibility.Hidden;
                    SleepEffectBtn.Visibility = Visibility.Visible;
                    SleepText.Visibility = Visibility.Visible;
                    ShutDownBtn.Visibility = Visibility.Collapsed;
                    ShutDownEffectBtn.Visibility = Visibility.Collapsed;
                    ShutDownText.Visibility = Visibility.Collapsed;
                    RepeatBtn.Visibility = Visibility.Collapsed;

                    AURASync_Tab.Visibility = Visibility.Visible;
                    CalibrateZone2.Visibility = Visibility.Hidden;
                    CalibrateZone3.Visibility = Visibility.Collapsed;
                    CalibrateZone4.Visibility = Visibility.Collapsed;

                    // Without the sync page, the sync tab is collapsed and zone 2 calibration is
                    // shown instead.
                    if (AuraHelper.IsSynPage == 0)
                    {
                        AURASync_Tab.Visibility = Visibility.Collapsed;
                        CalibrateZone2.Visibility = Visibility.Visible;
                    }

                    break;
                case "G21":
                    BootText.Visibility = Visibility.Visible;
                    BootEffectBtn.Visibility = Visibility.Visible;
                    OnetimeBtn.Visibility = Visibility.Hidden;
                    OCText.Visibility = Visibility.Visible;
                    OverClockEffectBtn.Visibility = Visibility.Visible;
                    AwakeText.Visibility = Visibility.Visible;
                    PowerSwitcher.Visibility = Visibility.Visible;
                    AwakeBtn.Visibility = Visibility.Hidden;
                    SleepBtn.Visibility = Visibility.Hidden;
                    SleepEffectBtn.Visibility = Visibility.Visible;
                    SleepText.Visibility = Visibility.Visible;
                    ShutDownBtn.Visibility = Visibility.Collapsed;
                    ShutDownEffectBtn.Visibility = Visibility.Collapsed;
                    ShutDownText.Visibility = Visibility.Collapsed;
                    RepeatBtn.Visibility = Visibility.Collapsed;

                    AURASync_Tab.Visibility = Visibility.Visible;
                    CalibrateZone2.Visibility = Visibility.Hidden;
                    CalibrateZone3.Visibility = Visibility.Collapsed;
                    CalibrateZone4.Visibility = Visibility.Collapsed;

                    if (AuraHelper.IsSynPage == 0)
                    {
                        AURASync_Tab.Visibility = Visibility.Collapsed;
                        CalibrateZone2.Visibility = Visibility.Visible;
                    }

                    break;
            }

            // OC_Mode 0 is overclock effect off, 1 is one-time and 2 is repeat; other values leave
            // the XAML state. Setting the boxes here runs their Checked handlers, which enable OK,
            // so OK is disabled again only after every control has been loaded.
            switch (AuraHelper.OC_Mode)
            {
                case 0:
                    this.OverClockEffectBtn.IsChecked = false;
                    this.OnetimeBtn.IsEnabled = false;
                    this.RepeatBtn.IsEnabled = false;
                    break;
                case 1:
                    this.OverClockEffectBtn.IsChecked = true;
                    this.OnetimeBtn.IsEnabled = true;
                    this.RepeatBtn.IsEnabled = true;
                    this.OnetimeBtn.IsChecked = true;
                    this.RepeatBtn.IsChecked = false;
                    break;
                case 2:
                    this.OverClockEffectBtn.IsChecked = true;
                    this.OnetimeBtn.IsEnabled = true;
                    this.RepeatBtn.IsEnabled = true;
                    this.OnetimeBtn.IsChecked = false;
                    this.RepeatBtn.IsChecked = true;
                    break;
            }

            // Confirm button setting
            OkBtn.IsEnabled = false;
        }

        /// <summary>
        /// Shows the setting.
        /// </summary>
        /// <returns>The flag of user click save button.</returns>
        public bool ShowSetting()
        {
            // The dialog is modal; any exception from showing it is discarded, and the save flag
            // is still returned.
            try
            {
                this.Topmost = false;
                this.ShowDialog();
            }
            catch (Exception)
            {
            }

            // The flag is true only if the window was closed with OK.
            return this.SaveIf;
        }

        /// <summary>
        /// Closes the click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            // Changes already written by the check-box handlers stay in AuraHelper; only the
            // slider tunes wait for OK.
            this.SaveIf = false;
            this.Close();
        }

        /// <summary>
        /// Oks the button click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            // Slider values are truncated to whole numbers. They are copied into AuraHelper before
            // the writes below run.
            AuraHelper.ColorDataClassList[0].tune = (int)SliderZone1.Value;
            AuraHelper.ColorDataClassList[1].tune = (int)SliderZone2.Value;
            AuraHelper.ColorDataClassList[2].tune = (int)SliderZone3.Value;
            AuraHelper.ColorDataClassList[3].tune = (int)SliderZone4.Value;

            this.SaveIf = true;

            // Runs synchronously on the UI thread, before the hardware update and before the
            // window closes.
            this._ThreadFunction();

            AuraHelper.SetBIOS_and_Logfile();
            this.Close();
        }

        /// <summary>
        /// Writes the settings to the current ini file and to the ini file of the active profile.
        /// </summary>
        private void _ThreadFunction()
        {
            // The settings go first to the current ini file and then to the file of the active
            // profile.
            AuraHelper.WriteAuraIniFile(AuraHelper.AuraIni);

            string saveIni = string.Empty;
            // iModeProfile 0 and 1 pick the two default files and 2 to 4 pick the three user
            // profiles; any other value writes AuraIni a second time.
            switch (AuraHelper.iModeProfile)
            {
                case 0:
                    // In profile 0, only G11 and G20 boards with Oculus detected use the Oculus
                    // default file.
                    if (AuraCommonFunction.CheckOculus() && (AuraHelper.ModelName == "G11" || AuraHelper.ModelName == "G20"))
                    {
                        saveIni = AuraHelper.DefaultOculusIni;
                    }
                    else
                    {
                        saveIni = AuraHelper.Default1Ini;
                    }

                    break;
                case 1:
                    saveIni = AuraHelper.Default2Ini;
                    break;
                case 2:
                    saveIni = AuraHelper.Profile1Ini;
                    break;
                case 3:
                    saveIni = AuraHelper.Profile2Ini;
                    break;
                case 4:
                    saveIni = AuraHelper.Profile3Ini;
                    break;
                default:
                    saveIni = AuraHelper.AuraIni;
                    break;
            }

            AuraHelper.WriteAuraIniFile(saveIni);
        }

        /// <summary>
        /// Handles the ValueChanged event of the zone sliders.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedPropertyChangedEventArgs{Double}" /> instance containing the event data.</param>
        private void SliderZone_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Any slider move enables OK; the new value is applied only when OK is pressed.
            OkBtn.IsEnabled = true;
        }

        /// <summary>
        /// Handles the Checked event of the effect check boxes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void BootEffectBtn_Checked(object sender, RoutedEventArgs e)
        {
            // Checked events can fire while XAML is still loading, before OkBtn is assigned. This
            // guard skips that case, and the constructor loads the real state afterwards.
            if (this.OkBtn != null)
            {
                CheckBox checkBtn = sender as CheckBox;
                // Several effect boxes share this handler, so the settings key comes from the
                // sender's name, e.g. "ShutDownEffectBtn" gives "ShutDownEffect".
                string effect = checkBtn.Name.Replace("Btn", string.Empty);

                // The new value is stored in the shared settings at once; Cancel does not undo it.
                AuraHelper.GeneralEffect[effect] = 1;

                // BootEffect is one shared flag, and this handler also serves the sleep and
                // shut-down boxes, so it follows the boot box alone.
                AuraHelper.BootEffect = BootEffectBtn.IsChecked == true ? 1 : 0;
                checkBtn.IsChecked = true;
                OkBtn.IsEnabled = true;

                // The master switch is first made indeterminate, and it returns to fully on only
                // when every visible effect box is now checked.
                LightingSwitcher.IsChecked = null;
                // A single box being checked can only make "all checked" true, so only the 1
                // result is tested here.
                if (CheckOthersBox() == 1)
                {
                    LightingSwitcher.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Handles the Unchecked event of the effect check boxes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void BootEffectBtn_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.OkBtn != null)
            {
                CheckBox checkBtn = sender as CheckBox;
                string effect = checkBtn.Name.Replace("Btn", string.Empty);
                // Mirrors the Checked handler: clears the key, refreshes the shared boot flag from
                // the boot box, and turns the master switch off only when no visible box remains
                // checked.
                this.OkBtn.IsEnabled = true;
                checkBtn.IsChecked = false;
                AuraHelper.BootEffect = BootEffectBtn.IsChecked == true ? 1 : 0;

                AuraHelper.GeneralEffect[effect] = 0;

                LightingSwitcher.IsChecked = null;
                // After an uncheck, the only possible new state is "none checked", so only -1 is
                // tested.
                if (CheckOthersBox() == -1)
                {
                    LightingSwitcher.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Overclocks the button is checked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void OverClockEffectBtn_Checked(object sender, RoutedEventArgs e)
        {
            if (this.OkBtn != null)
            {
                this.OkBtn.IsEnabled = true;
                // Older models keep the one-time or repeat choice. If neither box is checked,
                // OC_Mode stays at its current value.
                if (AuraHelper.IsOldModel())
                {
                    this.OnetimeBtn.IsEnabled = true;
                    this.RepeatBtn.IsEnabled = true;
                    if (OnetimeBtn.IsChecked == true)
                    {
                        AuraHelper.OC_Mode = 1;
                    }
                    else if (this.RepeatBtn.IsChecked == true)
                    {
                        AuraHelper.OC_Mode = 2;
                    }
                }
                else
                {
                    // Newer models have no repeat choice and always use one-time mode.
                    AuraHelper.OC_Mode = 1;
                }

                LightingSwitcher.IsChecked = null;
                if (CheckOthersBox() == 1)
                {
                    LightingSwitcher.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Overclocks the button is unchecked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void OverClockEffectBtn_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.OkBtn != null)
            {
                this.OkBtn.IsEnabled = true;
                // Turning the effect off also disables the one-time and repeat choices, but it
                // keeps their checked state for when it is turned back on.
                AuraHelper.OC_Mode = 0;
                this.OnetimeBtn.IsEnabled = false;
                this.RepeatBtn.IsEnabled = false;

                LightingSwitcher.IsChecked = null;
                if (CheckOthersBox() == -1)
                {
                    LightingSwitcher.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Onetimes the button is checked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void OnetimeBtn_Checked(object sender, RoutedEventArgs e)
        {
            if (this.OkBtn != null)
            {
                this.OkBtn.IsEnabled = true;
                // OnetimeBtn_Checked and RepeatBtn_Checked each set their own mode. The boxes do
                // not uncheck each other in this code.
                AuraHelper.OC_Mode = 1;
            }
        }

        /// <summary>
        /// Repeats the button is checked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void RepeatBtn_Checked(object sender, RoutedEventArgs e)
        {
            if (this.OkBtn != null)
            {
                this.OkBtn.IsEnabled = true;
                AuraHelper.OC_Mode = 2;
            }
        }

        /// <summary>
        /// Handles the MouseLeave event of the SliderZone_ control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void SliderZone_MouseLeave(object sender, MouseEventArgs e)
        {
            // Focus moves to the close button, so the slider stops holding keyboard focus once the
            // pointer leaves it.
            FocusManager.SetFocusedElement(this, this.CloseBtn);
        }

        /// <summary>
        /// Initialization of Sync Device List.
        /// </summary>
        private void InitialSyncDevList()
        {
            // The first tile, a fixed 160 by 100 grid, stands for this PC and has no check box.
            Grid gridContainer = new Grid();
            gridContainer.Width = 160;
            gridContainer.Height = 100;

            TextBlock name = new TextBlock();
            name.Height = 20;
            name.Text = MultiLanguage.Translate("Local PC");
            name.VerticalAlignment = VerticalAlignment.Top;
            name.HorizontalAlignment = HorizontalAlignment.Center;
            name.Margin = new Thickness(0, 5, 0, 0);

            // A siteoforigin pack URI resolves against the folder the application was started
            // from.
            string pcdevUri = "pack://siteoforigin:,,,/AURA/resource/adv_sync/device_AacDevice.png";
            Image pcdevImg = new Image();
            BitmapImage pcDevBitmap = new BitmapImage();
            // If the image cannot be loaded, the error is discarded and the tile shows only its
            // caption.
            try
            {
                pcDevBitmap.BeginInit();
                pcDevBitmap.UriSource = new Uri(pcdevUri);
                pcDevBitmap.EndInit();
                pcdevImg.Source = pcDevBitmap;
            }
            catch
            {
            }

            pcdevImg.VerticalAlignment = VerticalAlignment.Center;
            pcdevImg.Margin = new Thickness(0, 15, 0, 0);
            pcdevImg.Height = 60;

            gridContainer.Children.Add(name);
            gridContainer.Children.Add(pcdevImg);
            this.SyncGrid.Children.Add(gridContainer);

            Style resCheckbx = this.FindResource("SyncCheckBox") as Style;
            // Adds one styled check box per entry of the service's sync list.
            for (var i = 0; i < AuraMainPage.LightSvr.SyncList.Count; i++)
            {
                string devName = AuraMainPage.LightSvr.SyncList[i].name;
                // The entry whose name matches this host is skipped, because the local PC already
                // has its tile above.
                if (devName == AuraMainPage.LightSvr.getHostName())
                {
                    continue;
                }

                devName = this.ReviseDevName(devName);

                CheckBox itm = new CheckBox();
                // The revised name is also the lookup key in SyncCheckBox_Click. Entries that
                // revise to the same name, such as two "Unknown" ones, share one key.
                itm.Name = "SyncChkbx_" + devName;
                itm.Style = resCheckbx;

                // The image file name is built from the revised name, e.g. "RogDisplay" becomes
                // "Monitor" and loads briveria_aura_sync_Monitor.png.
                string devUri = "pack://siteoforigin:,,,/AURA/resource/adv_sync/briveria_aura_sync_" + devName + ".png";
                try
                {
                    BitmapImage devBmp = new BitmapImage(new Uri(devUri));
                    itm.Resources.Add("dev_img", devBmp);
                }
                catch
                {
                }

                // The image and the translated caption are stored under the keys dev_img and
                // dev_name in the box's own resources, where its style can look them up.
                itm.Resources.Add("dev_name", MultiLanguage.Translate(devName));
                // The check state is inverted: a checked box means the device is not synced.
                itm.IsChecked = !AuraMainPage.LightSvr.SyncList[i].synced;
                itm.Click += this.SyncCheckBox_Click;
                this.SyncGrid.Children.Add(itm);

                // Boxes still exist when sync is off, but they are hidden until
                // SyncEffectBtn_Checked shows them.
                if (AuraHelper.SyncAll == 0)
                {
                    itm.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Revise Device name.
        /// </summary>
        /// <param name="devName">Original device name.</param>
        /// <returns>The string of revised device name.</returns>
        private string ReviseDevName(string devName)
        {
            // Maps service device names to the short names used for images, captions and box
            // names. "Desktop", "Mouse" and "Keyboard" pass through unchanged.
            switch (devName)
            {
                case "RogAudioDevices_Microphone":                  devName = "Microphone";     break;// MICRO
                case "RogAudioDevices_Headset":                     devName = "Headset";        break;// HEADSET
                case "RogDisplay":                                  devName = "Monitor";        break;// Monitor
                case "Desktop":                                                                 break;// Desktop
                case "Mouse":                                                                   break;// MOUSE
                case "Keyboard":                                                                break;// KEYBOARD
                // Any other name becomes "Unknown".
                default:                                            devName = "Unknown";        break;
            }

            return devName;
        }

        /// <summary>
        /// Handles Click event of every SyncCheckBox.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void SyncCheckBox_Click(object sender, RoutedEventArgs e)
        {
            var checkbox = sender as CheckBox;
            // The box name is turned back into the revised device name set in InitialSyncDevList.
            string devName = checkbox.Name.Replace("SyncChkbx_", string.Empty);
            foreach (ServiceHelper.SyncInfo itm in AuraMainPage.LightSvr.SyncList)
            {
                // Every list entry whose revised name matches is updated, not only the first.
                if (this.ReviseDevName(itm.name) == devName)
                {
                    // The inverted check state is kept: checked means not synced.
                    itm.synced = !(checkbox.IsChecked == true);
                    OkBtn.IsEnabled = true;
                }
            }

            // The change flag is raised on every click, even when no entry matched.
            AuraMainPage.LightSvr.SyncStatusChange = true;
        }

        /// <summary>
        /// Handles the Unchecked event of the SyncEffectBtn control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void SyncEffectBtn_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.SyncEffectBtn != null)
            {
                AuraHelper.SyncAll = 0;
                this.OkBtn.IsEnabled = true;
                // The null-conditional call lets the switch work when no light service exists.
                AuraMainPage.LightSvr?.SyncSwitch(false);
                var gridChildren = this.SyncGrid.Children.OfType<CheckBox>();
                foreach (CheckBox itm in gridChildren)
                {
                    itm.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Handles the Checked and Unchecked events of the SyncEffectBtn control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void SyncEffectBtn_Checked(object sender, RoutedEventArgs e)
        {
            // Runs only when the sync page is enabled, and after XAML has assigned the switch.
            if ((AuraHelper.IsSynPage == 1) && (this.SyncEffectBtn != null))
            {
                this.OkBtn.IsEnabled = true;
                // An indeterminate switch counts as on here, because only an explicit false turns
                // sync off.
                bool checkStatus = this.SyncEffectBtn.IsChecked != false;
                AuraMainPage.LightSvr?.SyncSwitch(checkStatus);
                AuraHelper.SyncAll = checkStatus ? 1 : 0;
                if (AuraMainPage.LightSvr != null)
                    AuraMainPage.LightSvr.SyncStatusChange = true;
                var gridChildren = this.SyncGrid.Children.OfType<CheckBox>();
                foreach (CheckBox itm in gridChildren)
                {
                    itm.Visibility = checkStatus ? Visibility.Visible : Visibility.Hidden;
                    // When sync is turned on, every box is shown unchecked, which means synced.
                    // Setting IsChecked in code does not raise Click, so the sync list entries are
                    // not changed by this loop.
                    itm.IsChecked = !checkStatus;
                }
            }
        }

        /// <summary>
        /// Handles the Checked event of the Power control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void Power_Checked(object sender, RoutedEventArgs e)
        {
            if (this.PowerSwitcher != null)
            {
                OkBtn.IsEnabled = true;
                // The awake switch sets the Power flag on every user-defined effect entry, not
                // only on the current zone's entry.
                foreach (AuraEffectUserDefine item in AuraHelper.AuraEffectUserDefineList)
                {
                    item.Power = 1;
                }

                // The awake state is also stored under the "AwakeEffect" key, next to the other
                // general effects.
                AuraHelper.GeneralEffect["AwakeEffect"] = 1;

                LightingSwitcher.IsChecked = null;
                if (CheckOthersBox() == 1)
                {
                    LightingSwitcher.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Handles the Unchecked event of the Power control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void Power_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.PowerSwitcher != null)
            {
                OkBtn.IsEnabled = true;
                foreach (AuraEffectUserDefine item in AuraHelper.AuraEffectUserDefineList)
                {
                    item.Power = 0;
                }

                AuraHelper.GeneralEffect["AwakeEffect"] = 0;

                LightingSwitcher.IsChecked = null;
                if (CheckOthersBox() == -1)
                {
                    LightingSwitcher.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Handles the Checked and Unchecked events of the lighting switch.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void AllFeatures_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.LightingSwitcher != null)
            {
                this.OkBtn.IsEnabled = true;
                // An indeterminate switch counts as off here. The cascade runs only on Checked or
                // Unchecked, so the null set by the effect handlers does not trigger it.
                bool checkStatus = this.LightingSwitcher.IsChecked == true;

                var gridChildren = this.General_WrapPanel.Children.OfType<CheckBox>();
                foreach (CheckBox itm in gridChildren)
                {
                    // Each box whose state changes raises its own Checked or Unchecked event, so
                    // that box's handler updates the shared settings.
                    itm.IsChecked = checkStatus;
                }
            }
        }

        /// <summary>
        /// Checks the state of the visible effect check boxes.
        /// </summary>
        /// <returns>1 if all are checked, -1 if none is checked, otherwise 0.</returns>
        private int CheckOthersBox()
        {
            var checkBoxList = General_WrapPanel.Children.OfType<CheckBox>();
            int count = 0;
            int countCheck = 0;

            foreach (CheckBox item in checkBoxList)
            {
                // The master switch itself is left out of the count.
                if (item != this.LightingSwitcher)
                {
                    // Only visible boxes are counted, so options hidden for the current model
                    // neither block nor cause the "all checked" result.
                    count = item.Visibility == Visibility.Visible ? count + 1 : count;
                    countCheck = item.Visibility == Visibility.Visible && item.IsChecked == true ? countCheck + 1 : countCheck;
                }
            }

            // For example, with 4 visible boxes, 4 checked gives 1, 2 checked gives 0 and none
            // checked gives -1. If no box is visible, both counts are 0 and the result is -1.
            if (countCheck == count && count != 0)
            {
                return 1;
            }
            else if (countCheck == 0)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Refresh the UI of the sync setting.
        /// </summary>
        public void RefreshSyncUI()
        {
            // Rebuilds the sync tiles from the current sync list. Like the constructor's call, it
            // needs AuraMainPage.LightSvr to be set, and any box states not yet written to the
            // list are lost.
            SyncGrid.Children.Clear();
            this.InitialSyncDevList();
            SyncGrid.UpdateLayout();
        }
    }
}
