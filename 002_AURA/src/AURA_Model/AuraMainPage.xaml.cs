/*
 * Runs the main lighting page. The constructor loads the model's settings through AuraHelper,
 * picks the ini for the active profile, and shows an AuraModule preview with either per-zone
 * checkboxes (old models) or a single power switch. A power toggle or an Apply press updates
 * AuraHelper.AuraEffectUserDefineList, and ApplyBtn_Click then passes the writing to a background
 * thread. That thread saves the ini named by SelectedIniPath, calls SetBIOS_and_Logfile and
 * re-enables the controls through the dispatcher. The effect editor is modal; when it closes, the
 * state is reloaded from the ini and a new AuraModule replaces the old one.
 */
using System;
using System.Management;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace AURA.AURA_Model
{
    /// <summary>
    /// Interaction logic for AuraMainPage.xaml
    /// </summary>
    public partial class AuraMainPage : UserControl
    {
        /// <summary>
        /// Preview control shown in ViewModelGrid; a new instance replaces it each time the effect
        /// editor closes.
        /// </summary>
        private AuraModule myAuraModule;
        public static bool IsChecked = true;
        private ColorHelper colorhelper = new ColorHelper();
        /// <summary>
        /// Ini that the apply thread writes. The constructor sets it from the profile, and
        /// ApplyBtn_Click recomputes it just before each thread starts.
        /// </summary>
        private string SelectedIniPath = "";

        /// <summary>
        /// Last apply thread started; EffectSetting_Click waits on it before opening the editor.
        /// </summary>
        private Thread myApplyThread;// 应用效果线程
        /// <summary>
        /// This page creates it only when AuraHelper.SupportMachine is 17 or above.
        /// </summary>
        public  static ServiceHelper LightSvr;

        #region Initial MainPage UI

        public AuraMainPage(string Model)
        {
            InitializeComponent();
            // ModelName is set first because IniPathOf and the model checks below read it.
            AuraHelper.ModelName = Model;
            AuraHelper.InitialAuraIni();
            SelectedIniPath = IniPathOf(AuraHelper.iModeProfile);

            if (AuraHelper.SupportMachine >= 17)
            {
                LightSvr = new ServiceHelper();
            }

            // The WMI query runs off the UI thread. The label can only be touched on the
            // dispatcher, so only that update is posted back.
            Task task_getproname = new Task(() =>
            {
                string productName = GetProductName();
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                (Action)(delegate ()
                {
                    ModelNameLabel.Content = GetProductName() + " AURA";
                }));
                return;
            });
            task_getproname.Start();
            myAuraModule = new AuraModule();
            ViewModelGrid.Children.Clear();
            ViewModelGrid.Children.Add(myAuraModule);
            // G20 shifts the preview. GL12CP reads its current effect from the BIOS and hides the
            // settings button, so its effect editor cannot be opened from this page.
            if (Model == "G20")
            {
                ViewModelGrid.Margin = new Thickness(-50, 45, 0, 0);
            }
            else if (Model == "GL12CP")
            {
                AuraHelper.GL12CP_GetEffectBIOS();
                SettingBtn.Visibility =  Visibility.Hidden;
            }
            // Grid_G12 has no children and is always hidden here.
            Grid_G12.Visibility = Visibility.Hidden;

            if (AuraHelper.IsOldModel())
            {
                // Old models must have a grid named "Grid_" plus the model name, or grid is null
                // and the next line throws.
                Grid grid = this.FindName("Grid_" + AuraHelper.ModelName) as Grid;
                grid.Visibility = Visibility.Visible;
            }
            else
            {
                // Newer models have no Apply button; their power switch applies at once through
                // PowerSwitchCheckBox_Click.
                ApplyBtn.Visibility = Visibility.Hidden;
            }


            // InitialMainUI reads the AuraEffectUserDefineList loaded above, so it must run after
            // InitialAuraIni. SetBIOS_and_Logfile runs last, with that loaded state.
            InitialMainUI();
            SetMultiLanguage();
            AuraHelper.SetBIOS_and_Logfile();
        }

        /// <summary>
        /// The file that holds a profile's settings.
        /// </summary>
        internal static string IniPathOf(int iModeProfile)
        {
            // Maps a profile index to a file. 0 is the first default, or the Oculus default on G11
            // and G20 when CheckOculus is true. 1 is the second default, and 2 to 4 are the three
            // user profiles. Any other value, such as the 5 that old models use, gives the main
            // AuraIni. SaveProfileWindow stores 2, 3 or 4 to match these cases.
            switch (iModeProfile) {                 
                case 0:

                    if (AuraCommonFunction.CheckOculus())
                    {
                        if (AuraHelper.ModelName == "G11" || AuraHelper.ModelName == "G20")
                        {
                            return AuraHelper.DefaultOculusIni;
                        }
                        else
                            return AuraHelper.Default1Ini;
                    }
                    else
                        return AuraHelper.Default1Ini;

                case 1:
                    return AuraHelper.Default2Ini;
                case 2:
                    return AuraHelper.Profile1Ini;
                case 3:
                    return AuraHelper.Profile2Ini;
                case 4:
                    return AuraHelper.Profile3Ini;
                default:
                    return AuraHelper.AuraIni;
            }
        }

        /// <summary>
        /// Reads the Product property of Win32_BaseBoard through WMI. With several instances the
        /// last one wins. A null property gives "N/A", and no instance or any exception gives an
        /// empty string.
        /// </summary>
        private string GetProductName()
        {
            string strModel = "";
            try
            {
                ManagementClass mc = new ManagementClass("Win32_BaseBoard");
                foreach(ManagementObject mo in mc.GetInstances())
                {
                    strModel = (mo["Product"] == null ? "N/A" : mo["Product"].ToString());
                }
            }
            catch(Exception) { }
            
            return strModel;
        }
        
        private void SetMultiLanguage()
        {
            MultiLanguage.IniInitial("AURA");
            // Chained assignments give every model's zone label the same translated text. Only
            // models with more zones have labels for the later zones.
            G31Zone1Text.Text = G20Zone1Text.Text = G11Zone1Text.Text = GT51Zone1Text.Text = GD30Zone1Text.Text = MultiLanguage.Translate("ZONE 1");
            G31Zone2Text.Text = G20Zone2Text.Text = G11Zone2Text.Text = GT51Zone2Text.Text = MultiLanguage.Translate("ZONE 2");
            G31Zone3Text.Text = G20Zone3Text.Text = GT51Zone3Text.Text = MultiLanguage.Translate("ZONE 3");
            G31Zone4Text.Text = GT51Zone4Text.Text = MultiLanguage.Translate("ZONE 4");
            ApplyBtn.Content = MultiLanguage.Translate("APPLY");
            WarningText.Text = MultiLanguage.Translate("Please enter the BIOS setup and turn on the logo LED first");
        }

        /// <summary>
        /// 刷新主界面
        /// </summary>
        private void RefreshMainUI()
        {
            // Reloads from the ini so the page shows what is saved, not what the editor left in
            // memory.
            AuraHelper.InitialAuraIni();

            if (AuraHelper.ModelName == "G11" || AuraHelper.ModelName == "G20" || AuraHelper.ModelName == "G31" || AuraHelper.ModelName == "GT51" || AuraHelper.ModelName == "GD30")
            {
                // A zone with no checkbox of that name is skipped, because FindName returns null
                // for it.
                for (int iIndex = 1; iIndex <= 4; iIndex++)
                {
                    CheckBox checkBox = this.FindName(AuraHelper.ModelName + "Zone" + iIndex) as CheckBox;
                    if (checkBox != null)
                        checkBox.IsChecked = (AuraHelper.AuraEffectUserDefineList[iIndex - 1].Power == 1) ? true : false;
                }
            }
            else if(AuraHelper.ModelName == "GL12CP")
            {
                // Power 2 on GL12CP disables the switch without changing its checked state.
                // InitialMainUI handles the same case by also unchecking it and showing the
                // warning.
                if (AuraHelper.AuraEffectUserDefineList[0].Power == 2)
                {
                    PowerSwitch.IsEnabled = false;
                }
                else
                {
                    PowerSwitch.IsChecked = (AuraHelper.AuraEffectUserDefineList[0].Power == 1) ? true : false;
                    PowerSwitch.IsEnabled = true;
                }
            }
            else
            {
                PowerSwitch.IsChecked = (AuraHelper.AuraEffectUserDefineList[0].Power == 1) ? true : false;
                PowerSwitch.IsEnabled = true;
            }
            // The page now matches the saved file, so there is nothing to apply.
            ApplyBtn.IsEnabled = false;
        }

        #endregion

        #region Main Page Control Button Event


        /// <summary>
        /// 进入效果设置界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EffectSetting_Click(object sender, RoutedEventArgs e)
        {
            // Spins on the UI thread until the apply thread ends; that thread marshals back with
            // Dispatcher.BeginInvoke, so it does not wait for this one.
            if (myApplyThread != null)
                while (myApplyThread.IsAlive) ;

            AuraEffectSetting effectSetting = new AuraEffectSetting();
            //关闭Timer
            myAuraModule.TimerStop();
            // While the editor is open, the live preview is swapped for a static body picture of
            // the model. The model name appears in both the folder and the file name of its path.
            ViewModelGrid.Children.Clear();
           
            string imageFile = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_body.png";
             ModelImage.Source = new BitmapImage(new Uri(imageFile));
           
            ViewModelGrid.Children.Add(ModelImage);
            // Runs while the editor is open. Afterwards the state is reloaded from the ini, which
            // drops the edits CANCEL left, and a new AuraModule is built from it.
            bool saved = effectSetting.ShowSetting(Application.Current.MainWindow);
            //设置结束后重新获取状态值
            RefreshMainUI();
            ViewModelGrid.Children.Clear();
            myAuraModule = new AuraModule();
            ViewModelGrid.Children.Add(myAuraModule);
            myAuraModule.ResetAuraEffect();
            // OK saved: what was read back above, each zone's effect derived from it, is applied
            // as Apply does.
            if (saved)
                ApplyBtn_Click(ApplyBtn, null);
        }

        /// <summary>
        /// 线程函数, 将UI的改变写入ini文件以及驱动CMMIO
        /// </summary>
        private void _ThreadFunction()
        {
                // Runs on myApplyThread. SelectedIniPath was set by ApplyBtn_Click before the
                // thread started, and the file is written before SetBIOS_and_Logfile runs.
                AuraHelper.WriteAuraIniFile(SelectedIniPath);
                AuraHelper.SetBIOS_and_Logfile();
                // The controls belong to the UI thread, so re-enabling PowerSwitch and SettingBtn,
                // which PowerSwitchCheckBox_Click disabled, goes through the dispatcher.
                PowerSwitch.Dispatcher.BeginInvoke(new Action(() =>
                {
                    PowerSwitch.IsEnabled = true;
                    SettingBtn.IsEnabled = true;
                }), System.Windows.Threading.DispatcherPriority.Normal);
        }

        /// <summary>
        /// 点击应用按钮, 将UI的改变写入ini文件以及驱动CMMIO
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApplyBtn_Click(object sender, RoutedEventArgs e)
        {
            // Disabled first so it cannot be pressed again. Only a later power change on this page
            // enables it again.
            ApplyBtn.IsEnabled = false;

            //OC为手动模式且过频状态, 改变LED效果时不执行
            if (AuraHelper.OC_Mode == 2 && AuraHelper.OC_Status == 1)
            {
                // In this overclock state the change is refused and nothing is written. The
                // warning is shown modally and the controls disabled by the power click are
                // re-enabled. The page and preview are then reloaded from the ini, which undoes
                // the change held in memory.
                WarningWindow warningWindow = new WarningWindow();
                warningWindow.ShowSetting(Application.Current.MainWindow, true);
                SettingBtn.IsEnabled = true;
                PowerSwitch.IsEnabled = true;
                RefreshMainUI();
                myAuraModule.ResetAuraEffect();
                return;
            }
            
            // Old models always save to the main AuraIni, profile index 5, rather than the profile
            // picked at startup. The zone data goes to the file of the profile now in use, which
            // is the one the next start reads.
            if(AuraHelper.IsOldModel())
                AuraHelper.iModeProfile = 5;
            SelectedIniPath = IniPathOf(AuraHelper.iModeProfile);
            
            // The ini and BIOS writes run on a new thread, so the UI thread is not blocked; each
            // call starts its own thread.
            myApplyThread = new Thread(_ThreadFunction);
            myApplyThread.Start();
        }

        /// <summary>
        /// 事件触发函数, 将UI修改后的数值写入INI, 然后传递给CMMIO类进行修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PowerSwitchCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Both stay disabled until the apply thread finishes and re-enables them through the
            // dispatcher, or until the overclock branch of ApplyBtn_Click does.
            PowerSwitch.IsEnabled = false;
            SettingBtn.IsEnabled = false;
            CheckBox obj = sender as CheckBox;
            string strShortcut = "";
            // Old models map the clicked checkbox to its zone by name, so G31Zone3 sets
            // AuraEffectUserDefineList[2].Power. Other models use one switch that sets all four
            // zones and the AwakeEffect entry together.
            if (AuraHelper.IsOldModel())
            {
                for (int iIndex = 1; iIndex <= 4; iIndex++)
                {
                    strShortcut = AuraHelper.ModelName + "Zone" + iIndex;
                    if (obj.Name == strShortcut)
                    {
                        if (obj.IsChecked == true)
                            AuraHelper.AuraEffectUserDefineList[iIndex - 1].Power = 1;
                        else
                            AuraHelper.AuraEffectUserDefineList[iIndex - 1].Power = 0;
                    }
                }
            }
            else
            {
                if (obj.IsChecked == true)
                {
                    for (int iIndex = 1; iIndex <= 4; iIndex++)
                    {
                        AuraHelper.AuraEffectUserDefineList[iIndex - 1].Power = 1;
                    }
                    AuraHelper.GeneralEffect["AwakeEffect"] = 1;
                }
                else
                {
                    for (int iIndex = 1; iIndex <= 4; iIndex++)
                    {
                        AuraHelper.AuraEffectUserDefineList[iIndex - 1].Power = 0;
                    }
                    AuraHelper.GeneralEffect["AwakeEffect"] = 0;
                }
            }
            
            // Apply is enabled and ApplyBtn_Click runs at once, so a power change is saved without
            // pressing Apply.
            ApplyBtn.IsEnabled = true;

            ApplyBtn_Click(ApplyBtn, null);
            // Runs right after the apply thread starts, without waiting for it to finish.
            myAuraModule.ResetAuraEffect();
        }

        #endregion


        /// <summary>
        /// Initial主界面数值
        /// </summary>
        void InitialMainUI()
        {
            // Same checks as RefreshMainUI but without reloading the ini, and it also sets the
            // warning text. GL12CP with Power 2 shows the warning to turn on the logo LED in BIOS
            // setup and leaves the switch unchecked and disabled. The other cases hide the
            // warning.
            if (AuraHelper.IsOldModel())
            {
                for (int iIndex = 1; iIndex <= 4; iIndex++)
                {
                    CheckBox checkBox = this.FindName(AuraHelper.ModelName + "Zone" + iIndex) as CheckBox;
                    if (checkBox != null)
                        checkBox.IsChecked = (AuraHelper.AuraEffectUserDefineList[iIndex - 1].Power == 1) ? true : false;
                }
            }
            else if (AuraHelper.ModelName == "GL12CP")
            {
                if (AuraHelper.AuraEffectUserDefineList[0].Power == 2)
                {
                    WarningText.Visibility = Visibility.Visible;
                    PowerSwitch.IsChecked = false;
                    PowerSwitch.IsEnabled = false;
                    return;
                }
                else
                {
                    PowerSwitch.IsChecked = (AuraHelper.AuraEffectUserDefineList[0].Power == 1) ? true : false;
                    PowerSwitch.IsEnabled = true;
                    WarningText.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                PowerSwitch.IsChecked = (AuraHelper.AuraEffectUserDefineList[0].Power == 1) ? true : false;
                PowerSwitch.IsEnabled = true;
                WarningText.Visibility = Visibility.Collapsed;
            }
         }
    }
}
