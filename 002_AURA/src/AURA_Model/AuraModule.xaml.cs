/*
 * Draws a device model picture whose lighting zones are recoloured and animated to preview the
 * effect settings held in AuraHelper. The constructor and ResetAuraEffect pick one model branch by
 * AuraHelper.ModelName. Each branch loads per-zone images, colours them through
 * HelperAuraZoneImageBrush or ColorHelper, builds pulse storyboards whose Completed handlers
 * restart them with the next colour, and starts System.Timers timers for static, wave, rainbow and
 * comet effects. Timer ticks arrive on pool threads and are passed to the UI thread with
 * Dispatcher.Invoke. Colour indexes, pulse-cycle counters and wave counters are fields shared
 * across zones, so one zone's handler often steps another zone's colour to keep them in step.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Threading;
using System.Windows.Controls;
using System.Timers;
using System.Windows.Media.Animation;
using Timer = System.Timers.Timer;

namespace AURA.AURA_Model
{
    /// <summary>
    /// AuraModule.xaml 的互動邏輯
    /// </summary>
    public partial class AuraModule : UserControl
    {
        /// <summary>
        /// Clears the four zone brushes, sets the body image, then runs the set-up sequence of the
        /// current model; ResetAuraEffect repeats the same sequences. For a model name that matches
        /// no case, only the body image is set and nothing animates. The order inside each case
        /// matters: the Initial call draws the first colours, the PulseEffect call loads the XAML
        /// storyboards into the fields, and the timers start last. Handlers that call Begin on
        /// those fields then act on the loaded storyboards, not on the empty ones the fields start
        /// with.
        /// </summary>
        public AuraModule()
        {
            // Must run before anything else here, because AuraZone1 to AuraZone4, the
            // ZoneNDropShadow elements and the ZoneNBorder elements come from the XAML.
            InitializeComponent();

            cleanAllPicture();

            // The siteoforigin pack URI resolves against the folder the application was launched
            // from, so every image in this class is a loose file under AURA/resource/<model>_AURA.
            // For example, ModelName G21 gives .../G21_AURA/briveria_aegis_G21_body.png. Storing
            // the image under ModelBody in this control's resources replaces any earlier body
            // image.
            string UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_body.png";
            this.Resources["ModelBody"] = new BitmapImage(new Uri(UriStr));

            switch (AuraHelper.ModelName)
            {
                case "G11":
                    // G11 gets a looping storyboard, built once, and a single colouring pass; no
                    // timer is started, so its colours change only when G11_Effect runs again.
                    G11_InitialAnimation();
                    G11_Effect();

                    break;
                case "G12":
                    // G12 starts two zone timers and then a separate blade reveal on storyboard 3.
                    G12_Initial();
                    G12_PulseEffect();
                    AnimationSetting(2);
                    G12_Blade();
                    break;
                case "GL12CP":
                    // GL12CP only draws zone 1 once; no storyboard or timer is started for it.
                    GL12CP_Initial();
                    break;
                case "G21":
                    // G21 uses two zone timers; its zone 2 is drawn into AuraZone3 and AuraZone4
                    // rather than AuraZone2.
                    G21_Initial();
                    G21_PulseEffect();
                    AnimationSetting(2);
                    break;
                case "G20":
                case "G31":
                    // G20 and G31 share one path with three zone timers; the missing fourth zone
                    // of G20 is handled inside G20G31_Initial.
                    G20G31_Initial();
                    G20G31_PulseEffect();
                    AnimationSetting(3);
                    break;
                case "GT51":
                    // GT51 has its own timer set-up, in which zone 3 runs the wave and clocks the
                    // other zones.
                    GT51_Initial();
                    GT51_PulseEffect();
                    GT51_TimerEffect();
                    break;
                case "GD30":
                    // GD30 is a single-zone model with one pulse storyboard and one static timer.
                    GD30_Initial();
                    GD30_PulseEffect();
                    GD30_TimerEffect();
                    break;
            }

        }

        //Animation
        public Timer Timer_Zone1_wave;
        /// <summary>
        /// Like the zone 1 timer above, these fields are empty until AnimationSetting,
        /// GT51_TimerEffect or GD30_TimerEffect replaces them with new Timer objects; TimerStop
        /// checks each one for null before stopping it.
        /// </summary>
        public Timer Timer_Zone2_wave;
        public Timer Timer_Zone3_wave;
        public Timer Timer_Zone4_wave;
        //Animation-[S]Brush相關宣告
        private static AutoResetEvent autoEvent = new AutoResetEvent(false);
        /// <summary>
        /// Hue positions in degrees, normally 0 to 360, for the rainbow and colour-cycle drawings.
        /// G12Rainbow picks one of the two by the name string passed to it and writes the stepped
        /// value back. Both start at 0 and are not reset by ResetAuraEffect, so a reset continues
        /// from the current hue.
        /// </summary>
        public int RainbowHUEIndex1 = 0;
        public int RainbowHUEIndex2 = 0;
        /// <summary>
        /// Degrees added to or taken from a hue index per tick, set by AnimationSetting from the
        /// zone's Speed: rainbow uses 6, 4 or 3 for speeds -2, 0 and 2, and colour cycle uses 6, 4
        /// or 2. Other speeds leave the old value, which is 0 on a fresh control, so the hue stands
        /// still except for one jump from 0 to 360 when running backwards.
        /// </summary>
        private int RainbowAndColorCycleHUEIndex1_interval;
        private int RainbowAndColorCycleHUEIndex2_interval;

        /// <summary>
        /// Distance a G12 comet moves per tick, in the units of the image's width or height, set by
        /// AnimationSetting from Speed. Comet uses 13/8, 10/7 or 8/6 and flash-and-dash 20/15,
        /// 18/13 or 16/11 for speeds -2, 0 and 2. The first value drives the horizontal comet and
        /// the second the vertical one; G21 passes fixed literals instead.
        /// </summary>
        private int CometShiftDistanceAtOneTime1;
        private int CometShiftDistanceAtOneTime2;
        /// <summary>
        /// Current position of up to three comets along their image. Comet returns the new position
        /// each tick and the caller stores it back into one of these fields.
        /// </summary>
        private double CometBrushColorIndex1 = 0;
        private double CometBrushColorIndex2 = 0;
        private double CometBrushColorIndex3 = 0;
        /// <summary>
        /// Index into the colour list of the selected zone (AuraHelper.ZoneIndex) used for comets;
        /// Comet steps it each time a comet runs past the end of its image.
        /// </summary>
        private int CometZoneColorIndex = 0;

        /// <summary>
        /// Colour drawn by Comet. It stays at the default, all channels 0, until the first comet
        /// wraps and copies a zone colour in.
        /// </summary>
        private Color CometColor;
        /// <summary>
        /// Per-zone position in ColorDataClassList[n].zoneColor. Every stepping site uses the same
        /// wrap rule: increment while below colorCount - 1, else return to 0. So colorCount 3 gives
        /// 0, 1, 2, 0, and colorCount 0 or 1 keeps it at 0. Several handlers can step the same
        /// zone's index, so these are shared state rather than owned by one timer.
        /// </summary>
        private int Zone1StaticColorIndex = 0;
        private int Zone2StaticColorIndex = 0;
        private int Zone3StaticColorIndex = 0;
        private int Zone4StaticColorIndex = 0;

        /// <summary>
        /// These start as empty storyboards and are replaced by the XAML resources in the
        /// PulseEffect methods; wave handlers and TimerStop call Begin or Remove on whatever each
        /// field currently holds. For G21, the second field holds the WPFPulseEffectStoryBoard3
        /// resource.
        /// </summary>
        private Storyboard PulseEffectStoryBoard1 = new Storyboard();
        private Storyboard PulseEffectStoryBoard2 = new Storyboard();
        private Storyboard PulseEffectStoryBoard3 = new Storyboard();
        private Storyboard PulseEffectStoryBoard4 = new Storyboard();

        /// <summary>
        /// Frame number, 1 to 48, of the zone 1 wave image sequence for G20/G31; GT51Zone3Wave uses
        /// the same field for zone 3. The frame loaded on a tick is the value before that tick
        /// steps it.
        /// </summary>
        private int WaveMasterBmpIndex = 1;
        private int WaveSlaveBmpIndex = 1;
        //stable
        public int WaveMasterCount = 1;
        /// <summary>
        /// Full 48-frame sweeps completed since the last colour change. WaveMaster, WaveSlave and
        /// GT51Zone3Wave change the zone colour when the count reaches 2 (slow) or 4 (fast) and
        /// then set it to 0. Both fields start at 1, so on a fresh control a slow wave changes
        /// colour after one sweep; ResetAuraEffect sets them to 0, giving two sweeps.
        /// </summary>
        public int WaveSlaveCount = 1;

        //Color新增透明度轉換功能
        private ColorHelper colorhelper = new ColorHelper();
        //Animation[E]Brush相關宣告

        //incase color erase
        public int Zone1_PulseCycle = 1;
        /// <summary>
        /// Counters that let a zone with a 4 s or 8 s static period follow another zone's cycle of
        /// about 4 s. Each cycle either increments the counter or, when it equals sec / 4 (1 for
        /// sec 4, 2 for sec 8), resets it to 1 and steps the static colour. The wave handlers also
        /// use these counters for pulse restarts, with a target of 1 (fast) or 2, so one counter
        /// can be touched by several handlers.
        /// </summary>
        public int Zone2_PulseCycle = 1;
        public int Zone3_PulseCycle = 1;
        public int Zone4_PulseCycle = 1;

        /// <summary>
        /// Loads the image at UriStr, passes it to ColorHelper.BrushColor with colour
        /// zoneColor[ColorIndex] of zone ZoneIndex (0-based), stores it as ModelZoneN, puts the
        /// result in brush AuraZoneN, and sets that zone's drop-shadow colour. With Power 0 or
        /// IsWave set, the colour is opaque black and the shadow pure red; otherwise the shadow
        /// matches the colour. ColorIndex must index the zone's colour list; a ZoneIndex outside 0
        /// to 3 only computes the colour and draws nothing.
        /// </summary>
        private void HelperAuraZoneImageBrush(string UriStr, int ZoneIndex, int ColorIndex, bool IsWave)
        {
            Color col = new System.Windows.Media.Color();

            col.A = 255;
            // The single | is a non-short-circuit OR, so both sides are always evaluated; the
            // result is the same as with ||.
            if (AuraHelper.AuraEffectUserDefineList[ZoneIndex].Power == 0 | IsWave == true)
            {
                col.R = col.G = col.B = 0;
            }
            else
            {
                // Only R, G and B are copied from the stored colour; alpha stays at the 255 set
                // above, so any transparency in the stored colour is ignored.
                col.R = AuraHelper.ColorDataClassList[ZoneIndex].zoneColor[ColorIndex].R;
                col.G = AuraHelper.ColorDataClassList[ZoneIndex].zoneColor[ColorIndex].G;
                col.B = AuraHelper.ColorDataClassList[ZoneIndex].zoneColor[ColorIndex].B;
            }

            if (ZoneIndex == 0)
            {
                // Each branch reloads the bitmap on every call, which is how a new wave frame or a
                // new colour reaches the screen on every tick.
                this.Resources["ModelZone1"] = new BitmapImage(new Uri(UriStr));
                AuraZone1.ImageSource = colorhelper.BrushColor(col, (BitmapSource)this.Resources["ModelZone1"]);

                //Power不為0 去除紅色背光
                if (AuraHelper.AuraEffectUserDefineList[ZoneIndex].Power == 0 | IsWave == true)
                {
                    // A zone drawn black, either switched off or flagged as a wave zone at
                    // start-up, is marked by a red drop shadow instead of a black one.
                    Zone1DropShadow.Color = Color.FromArgb(255, 255, 0, 0);
                }
                else
                {
                    Zone1DropShadow.Color = col;
                }
            }
            else if (ZoneIndex == 1)
            {
                this.Resources["ModelZone2"] = new BitmapImage(new Uri(UriStr));
                AuraZone2.ImageSource = colorhelper.BrushColor(col, (BitmapSource)this.Resources["ModelZone2"]);

                //Power不為0 去除紅色背光
                if (AuraHelper.AuraEffectUserDefineList[ZoneIndex].Power == 0 | IsWave == true)
                {
                    Zone2DropShadow.Color = Color.FromArgb(255, 255, 0, 0);
                }
                else
                {
                    Zone2DropShadow.Color = col;
                }
            }
            else if (ZoneIndex == 2)
            {
                this.Resources["ModelZone3"] = new BitmapImage(new Uri(UriStr));
                AuraZone3.ImageSource = colorhelper.BrushColor(col, (BitmapSource)this.Resources["ModelZone3"]);

                //Power不為0 去除紅色背光
                if (AuraHelper.AuraEffectUserDefineList[ZoneIndex].Power == 0 | IsWave == true)
                {
                    Zone3DropShadow.Color = Color.FromArgb(255, 255, 0, 0);
                }
                else
                {
                    Zone3DropShadow.Color = col;
                }
            }
            else if (ZoneIndex == 3)
            {
                this.Resources["ModelZone4"] = new BitmapImage(new Uri(UriStr));
                AuraZone4.ImageSource = colorhelper.BrushColor(col, (BitmapSource)this.Resources["ModelZone4"]);

                //Power不為0 去除紅色背光
                if (AuraHelper.AuraEffectUserDefineList[ZoneIndex].Power == 0 | IsWave == true)
                {
                    Zone4DropShadow.Color = Color.FromArgb(255, 255, 0, 0);
                }
                else
                {
                    Zone4DropShadow.Color = col;
                }
            }
        }

        //G11
        #region G11
        private void G11_InitialAnimation()
        {
            // Builds zone 1's looping fade once: WPFAnimationZone1 runs from 1.0 to 0.2 over 5 s
            // and back (AutoReverse), so one cycle takes 10 s, and the storyboard repeats forever.
            // Children is not cleared first; ResetAuraEffect calls only G11_Effect for G11, so the
            // animation is added once per control.
            PulseEffectStoryBoard1 = this.FindResource("WPFPulseEffectStoryBoard1") as Storyboard;
            Duration duration1 = new Duration(TimeSpan.FromSeconds(5.0));
            DoubleAnimation myAnimation1 = this.FindResource("WPFAnimationZone1") as DoubleAnimation;
            myAnimation1.From = 1.0;
            myAnimation1.To = 0.2;
            myAnimation1.AutoReverse = true;
            myAnimation1.Duration = duration1;
            PulseEffectStoryBoard1.Children.Add(myAnimation1);
            PulseEffectStoryBoard1.RepeatBehavior = RepeatBehavior.Forever;
        }

        /// <summary>
        /// Recolours both G11 zones and starts or stops the zone 1 loop. Zone 1 takes its first
        /// stored colour, while zone 2 always starts from pure red and only its brightness level
        /// varies. Either zone turns black when its Power is 0. Zones 3 and 4 are collapsed.
        /// HelperAuraZoneImageBrush is not used, so a switched-off zone gets a black drop shadow
        /// rather than the red one.
        /// </summary>
        public void G11_Effect()
        {       
            //G11 是獨立出來的
            String UriStr = "";
            //Animation
            Color col = new System.Windows.Media.Color();

                col.R = AuraHelper.ColorDataClassList[0].zoneColor[0].R;
                col.G = AuraHelper.ColorDataClassList[0].zoneColor[0].G;
                col.B = AuraHelper.ColorDataClassList[0].zoneColor[0].B;

                if (AuraHelper.AuraEffectUserDefineList[0].Power == 0)
                {
                    col.R = col.G = col.B = 0;
                }

                UriStr = "pack://siteoforigin:,,,/AURA/resource/G11_AURA/briveria_aegis_g11_zone1.png";
                this.Resources["ModelZone1"] = new BitmapImage(new Uri(UriStr));
                AuraZone1.ImageSource = colorhelper.BrushColor(col, (BitmapSource)this.Resources["ModelZone1"]);
                //Animation
                Zone1DropShadow.Color = col;

                // Zone 2's brightness level sets the value passed to ChangeColorBrightness: level
                // 0 gives black, 1 passes 25, 2 passes 50 and 3 passes 75. Any other level leaves
                // full red (255, 0, 0).
                col.R = 255;
                col.G = 0;
                col.B = 0;
                switch (AuraHelper.ColorDataClassList[1].BrightnessLevel)
                {
                    case 0:
                        col.R = 0;
                        col.G = 0;
                        col.B = 0;
                        break;

                    case 1:
                        col = colorhelper.ChangeColorBrightness(col, 25);
                        break;

                    case 2:
                        col = colorhelper.ChangeColorBrightness(col, 50);
                        break;

                    case 3:
                        col = colorhelper.ChangeColorBrightness(col, 75);
                        break;
                }

                // Power 0 overrides the brightness result, so a zone at level 3 with Power 0 is
                // still drawn black.
                if (AuraHelper.AuraEffectUserDefineList[1].Power == 0)
                {
                    col.R = col.G = col.B = 0;
                }

                UriStr = "pack://siteoforigin:,,,/AURA/resource/G11_AURA/briveria_aegis_g11_zone2.png";
                this.Resources["ModelZone2"] = new BitmapImage(new Uri(UriStr));
                AuraZone2.ImageSource = colorhelper.BrushColor(col, (BitmapSource)this.Resources["ModelZone2"]);
                //Animation
                Zone2DropShadow.Color = col;


            // The loop runs only when zone 1 is on and set to pulse; otherwise Stop ends a loop
            // left running by an earlier call.
            if (AuraHelper.AuraEffectUserDefineList[0].Power == 1 && AuraHelper.AuraEffectUserDefineList[0].PulseEffect == 1)
            {
                PulseEffectStoryBoard1.Begin();
            }
            else
            {
                PulseEffectStoryBoard1.Stop();
            }

            //ZoneConstruct
            Zone3Border.Visibility=Visibility.Collapsed;
            Zone4Border.Visibility = Visibility.Collapsed;
        }
        #endregion

        //G12
        #region G12      
        private void G12_Initial()
        {
            // Draws the first colour of the G12 zones. On the sync page (IsSynPage 1), one
            // combined allZone image in AuraZone1 stands for every zone, and it is drawn only when
            // zone 1 uses pulse, strobe or static. Other effects leave the cleared brushes for the
            // timer handlers to fill. Otherwise zones 1 and 2 each get their own image in their
            // first colour through HelperAuraZoneImageBrush.
            cleanAllPicture();
            //Animation-[E]Brush相關宣告

            //Logo
            String UriStr = "";
            if (AuraHelper.IsSynPage == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[0].PulseEffect == 1 ||
                    AuraHelper.AuraEffectUserDefineList[0].StrobingEffect == 1 ||
                    AuraHelper.AuraEffectUserDefineList[0].StaticEffect == 1)
                {
                    UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_allZone.png";

                    // The plain image set here is replaced at once by the coloured one that
                    // HelperAuraZoneImageBrush puts into the same brush.
                    AuraZone1.ImageSource = new BitmapImage(new Uri(UriStr));
                    HelperAuraZoneImageBrush(UriStr, 0, 0, false);
                }
            }
            else
            {
                // i runs over 0 and 1, giving ..._zone1.png and ..._zone2.png; i doubles as the
                // 0-based zone index into the settings lists.
                for (int i = 0; i <= 1; i++)
                {
                    UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone" + (i + 1).ToString() + ".png";

                    HelperAuraZoneImageBrush(UriStr, i, 0, false);
                }
            }
        }

        /// <summary>
        /// Single-zone model: hides the borders of zones 2 to 4 and draws zone 1 in its first
        /// colour. Nothing animates afterwards, because neither the constructor nor ResetAuraEffect
        /// starts a storyboard or timer for GL12CP.
        /// </summary>
        private void GL12CP_Initial()
        {
            Zone2Border.Visibility = Visibility.Collapsed;
            Zone3Border.Visibility = Visibility.Collapsed;
            Zone4Border.Visibility = Visibility.Collapsed;

            string UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone1.png";
            HelperAuraZoneImageBrush(UriStr, 0, 0, false);
        }
        /// <summary>
        /// Rebuilds the zone 1 and zone 2 pulse storyboards from their XAML resources. Each
        /// storyboard is first detached from its Completed handler, stopped and emptied, so a
        /// second call from ResetAuraEffect does not leave two handlers stepping the colour twice
        /// per pulse. Each zone gets one fade from 1.0 to 0.0 played once; the Completed handler
        /// picks the next colour and calls Begin again, which is what makes the pulse repeat.
        /// </summary>
        private void G12_PulseEffect()
        {
            PulseEffectStoryBoard1 = this.FindResource("WPFPulseEffectStoryBoard1") as Storyboard;
            PulseEffectStoryBoard2 = this.FindResource("WPFPulseEffectStoryBoard2") as Storyboard;

            PulseEffectStoryBoard1.Completed -= new EventHandler(G12_Zone1NextPulseColor);
            PulseEffectStoryBoard1.Stop();
            PulseEffectStoryBoard1.Children.Clear();
            PulseEffectStoryBoard2.Completed -= new EventHandler(G12_Zone2NextPulseColor);
            PulseEffectStoryBoard2.Stop();
            PulseEffectStoryBoard2.Children.Clear();
            // The sync page is driven from zone 1 alone, so only the first storyboard is built
            // there.
            int ZoneTotal = 0;
            if (AuraHelper.IsSynPage == 1)
            {
                ZoneTotal = 1;
            }
            else
            {
                ZoneTotal = 2;
            }

            for (int i = 0; i < ZoneTotal; i++)
            {
                Duration duration1;

                // Sync page: a pulse fade lasts 5.5 s at any speed, and the non-pulse (strobe)
                // fade lasts 0.8, 0.9 or 1.0 s for speeds -2, 0 and 2, or 1.0 s otherwise. Zone
                // page: a pulse lasts 2, 3 or 4 s for those speeds (4 s otherwise), and the
                // non-pulse fade is always 0.5 s.
                if (AuraHelper.IsSynPage == 1)
                {
                    switch (AuraHelper.AuraEffectUserDefineList[i].Speed)
                    {
                        case -2:
                            if (AuraHelper.AuraEffectUserDefineList[i].PulseEffect == 1)
                            {
                                duration1 = new Duration(TimeSpan.FromSeconds(5.5));
                            }
                            else
                            {
                                duration1 = new Duration(TimeSpan.FromSeconds(0.8));
                            }
                            break;

                        case 0:
                            if (AuraHelper.AuraEffectUserDefineList[i].PulseEffect == 1)
                            {
                                duration1 = new Duration(TimeSpan.FromSeconds(5.5));
                            }
                            else
                            {
                                duration1 = new Duration(TimeSpan.FromSeconds(0.9));
                            }
                            break;

                        case 2:
                            if (AuraHelper.AuraEffectUserDefineList[i].PulseEffect == 1)
                            {
                                duration1 = new Duration(TimeSpan.FromSeconds(5.5));
                            }
                            else
                            {
                                duration1 = new Duration(TimeSpan.FromSeconds(1.0));
                            }
                            break;

                        default:
                            if (AuraHelper.AuraEffectUserDefineList[i].PulseEffect == 1)
                            {
                                duration1 = new Duration(TimeSpan.FromSeconds(5.5));
                            }
                            else
                            {
                                duration1 = new Duration(TimeSpan.FromSeconds(1.0));
                            }
                            break;
                    }
                }
                else
                {
                    switch (AuraHelper.AuraEffectUserDefineList[i].Speed)
                    {
                        case -2:
                            if (AuraHelper.AuraEffectUserDefineList[i].PulseEffect == 1)
                            {
                                duration1 = new Duration(TimeSpan.FromSeconds(2.0));
                            }
                            else
                            {
                                duration1 = new Duration(TimeSpan.FromSeconds(0.5));
                            }
                            break;

                        case 0:
                            if (AuraHelper.AuraEffectUserDefineList[i].PulseEffect == 1)
                            {
                                duration1 = new Duration(TimeSpan.FromSeconds(3.0));
                            }
                            else
                            {
                                duration1 = new Duration(TimeSpan.FromSeconds(0.5));
                            }
                            break;

                        case 2:
                            if (AuraHelper.AuraEffectUserDefineList[i].PulseEffect == 1)
                            {
                                duration1 = new Duration(TimeSpan.FromSeconds(4.0));
                            }
                            else
                            {
                                duration1 = new Duration(TimeSpan.FromSeconds(0.5));
                            }
                            break;

                        default:
                            if (AuraHelper.AuraEffectUserDefineList[i].PulseEffect == 1)
                            {
                                duration1 = new Duration(TimeSpan.FromSeconds(4.0));
                            }
                            else
                            {
                                duration1 = new Duration(TimeSpan.FromSeconds(0.5));
                            }
                            break;

                    }
                }

                // The animation is found by the name WPFAnimationZone1 or WPFAnimationZone2, and
                // its From, To and Duration are overwritten on the shared resource object, so any
                // values set in XAML are replaced.
                DoubleAnimation myAnimation1 = this.FindResource("WPFAnimationZone" + (i + 1).ToString()) as DoubleAnimation;
                myAnimation1.From = 1.0;
                myAnimation1.To = 0.0;
                myAnimation1.Duration = duration1;
                if (i == 0)
                {
                    PulseEffectStoryBoard1.Children.Add(myAnimation1);
                    PulseEffectStoryBoard1.Completed += new EventHandler(G12_Zone1NextPulseColor);
                    // RepeatBehavior(1) plays the fade a single time so that Completed fires after
                    // every pulse and the handler can change the colour between fades.
                    PulseEffectStoryBoard1.RepeatBehavior = new RepeatBehavior(1);
                }
                else if (i == 1)
                {
                    PulseEffectStoryBoard2.Children.Add(myAnimation1);
                    PulseEffectStoryBoard2.Completed += new EventHandler(G12_Zone2NextPulseColor);
                    PulseEffectStoryBoard2.RepeatBehavior = new RepeatBehavior(1);
                }
            }


            // A storyboard is started only for a powered zone with pulse or strobe; once started,
            // it keeps restarting itself through its Completed handler.
            if (AuraHelper.AuraEffectUserDefineList[0].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[0].PulseEffect == 1 ||
                    AuraHelper.AuraEffectUserDefineList[0].StrobingEffect == 1)
                {
                    PulseEffectStoryBoard1.Begin();
                }
            }
            if (AuraHelper.AuraEffectUserDefineList[1].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[1].PulseEffect == 1 ||
                    AuraHelper.AuraEffectUserDefineList[1].StrobingEffect == 1)
                {
                    PulseEffectStoryBoard2.Begin();
                }
            }
        }

        /// <summary>
        /// Plays a single reveal on the storyboard 3 animation, from 0.0 to 1.0 over 4 s, with the
        /// zone 1 and zone 2 images drawn in white into AuraZone1 and AuraZone3. It runs only when
        /// zone 1 is powered with the blade effect, though the child animation is added in every
        /// case. There is no Completed handler and no repeat, so the animation plays once and holds
        /// its end value.
        /// </summary>
        private void G12_Blade()
        {
            PulseEffectStoryBoard3 = this.FindResource("WPFPulseEffectStoryBoard3") as Storyboard;
            Duration duration1 = new Duration(TimeSpan.FromSeconds(4.0));
            DoubleAnimation myAnimation1 = this.FindResource("WPFAnimationZone3") as DoubleAnimation;
            myAnimation1.From = 0.0;
            myAnimation1.To = 1.0;
            myAnimation1.Duration = duration1;
            PulseEffectStoryBoard3.Children.Add(myAnimation1);

            if (AuraHelper.AuraEffectUserDefineList[0].Power == 1 &&
                AuraHelper.AuraEffectUserDefineList[0].BladeEffect == 1)
            {
                Color col = new System.Windows.Media.Color();
                col.A = 255;
                col.R = 255;
                col.G = 255;
                col.B = 255;

                // Both images get the same opaque white, drawn over whatever G12_Initial put into
                // AuraZone1; zone 2's image goes into AuraZone3, not AuraZone2.
                String UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone1.png";
                BitmapImage bmp;
                bmp = new BitmapImage(new Uri(UriStr));
                AuraZone1.ImageSource = colorhelper.BrushColor(col, bmp);

                UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone2.png";
                bmp = new BitmapImage(new Uri(UriStr));
                AuraZone3.ImageSource = colorhelper.BrushColor(col, bmp);

                PulseEffectStoryBoard3.Begin();
            }
        }

        /// <summary>
        /// Named per zone, so that G21_PulseEffect can take off the handler it added earlier.
        /// </summary>
        private void G21_Zone1NextPulseColor(object sender, EventArgs e)
        {
            // Forwards to the shared handler with the 1-based zone number 1; the zone 2 wrapper
            // below passes 2 and is attached to the storyboard held in PulseEffectStoryBoard2.
            G21_ZoneNextPulseColor(sender, e, 1);
        }

        private void G21_Zone2NextPulseColor(object sender, EventArgs e)
        {
            G21_ZoneNextPulseColor(sender, e, 2);
        }

        /// <summary>
        /// Completed handler shared by both G21 pulse storyboards, with zoneIndex 1 or 2. Unlike
        /// the G12 handlers it does not step a colour index: off the sync page it redraws the zone
        /// in its first colour. It restarts the zone's storyboard only while that zone is still
        /// powered and set to pulse or strobe, so switching a zone off ends its loop after the
        /// current fade. On the sync page no image is redrawn.
        /// </summary>
        private void G21_ZoneNextPulseColor(object sender, EventArgs e, int zoneIndex)
        {
            string UriStr = "";
            if (AuraHelper.IsSynPage == 1)
            {
                UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_allZone.png";
            }
            else
            {
                if (zoneIndex == 1)
                {
                    UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone1.png";
                    HelperAuraZoneImageBrush(UriStr, 0, 0, false);
                }
                else if (zoneIndex == 2)
                {
                    // Zone 2 is drawn into AuraZone3 through BrushColor directly, without
                    // HelperAuraZoneImageBrush, so there is no Power check and its drop shadow
                    // stays as it was.
                    UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone2.png";
                    BitmapImage bmp = new BitmapImage(new Uri(UriStr));
                    AuraZone3.ImageSource = colorhelper.BrushColor(AuraHelper.ColorDataClassList[1].zoneColor[0], bmp);
                }
            }

            if (zoneIndex == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[zoneIndex - 1].Power == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[0].PulseEffect == 1 ||
                        AuraHelper.AuraEffectUserDefineList[0].StrobingEffect == 1)
                    {
                        PulseEffectStoryBoard1.Begin();
                    }
                }
            }
            else if (zoneIndex == 2)
            {
                if (AuraHelper.AuraEffectUserDefineList[zoneIndex - 1].Power == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[1].PulseEffect == 1 ||
                        AuraHelper.AuraEffectUserDefineList[1].StrobingEffect == 1)
                    {
                        PulseEffectStoryBoard2.Begin();
                    }
                }
            }
        }


        /// <summary>
        /// Completed handler for the G12 zone 1 pulse: moves to the next of zone 1's colours,
        /// redraws it (the combined allZone image on the sync page) and restarts the fade. It
        /// restarts unconditionally, so the loop continues until TimerStop removes the storyboard
        /// or G12_PulseEffect detaches the handler. With colorCount 3 and the index at 2, the index
        /// wraps to 0 and the first colour shows again.
        /// </summary>
        private void G12_Zone1NextPulseColor(object sender, EventArgs e)
        {
            string UriStr = "";
            if (Zone1StaticColorIndex < AuraHelper.ColorDataClassList[0].colorCount - 1)
            {
                Zone1StaticColorIndex++;
            }
            else
            {
                Zone1StaticColorIndex = 0;
            }


            if (AuraHelper.IsSynPage == 1)
            {
                UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_allZone.png";
            }
            else
            {
                UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone1.png";
            }
            HelperAuraZoneImageBrush(UriStr, 0, Zone1StaticColorIndex, false);
            PulseEffectStoryBoard1.Begin();
        }

        /// <summary>
        /// Zone 2 version of the handler above, stepping Zone2StaticColorIndex. There is no allZone
        /// case because zone 2's storyboard gets no animation or handler on the sync page.
        /// </summary>
        private void G12_Zone2NextPulseColor(object sender, EventArgs e)
        {
            string UriStr = "";
            if (Zone2StaticColorIndex < AuraHelper.ColorDataClassList[1].colorCount - 1)
            {
                Zone2StaticColorIndex++;
            }
            else
            {
                Zone2StaticColorIndex = 0;
            }

            UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone2.png";
            HelperAuraZoneImageBrush(UriStr, 1, Zone2StaticColorIndex, false);
            PulseEffectStoryBoard2.Begin();
        }
        #endregion

        //G21
        #region G21

        private void G21_Initial()
        {
            //Animation-[E]Brush相關宣告
            CometBrushColorIndex1 = 0;
            // Resets the comet positions (all three fields) so that a reset starts the comets
            // again at the edge of their images. The zone brushes are then cleared, so an effect
            // that draws nothing here leaves the zone empty until its timer handler paints it.
            CometBrushColorIndex2 = 0;
            CometBrushColorIndex3 = 0;

            //Logo
            cleanAllPicture();
            String UriStr = "";
            // On the sync page the combined allZone image is shown plain at first and replaced by
            // a coloured one only for pulse, strobe or static; rainbow and comet ticks draw over
            // it later.
            if (AuraHelper.IsSynPage == 1)
            {
                UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g21_allZone.png";
                AuraZone1.ImageSource = new BitmapImage(new Uri(UriStr));
                //Logo Animation
                if (AuraHelper.AuraEffectUserDefineList[0].PulseEffect == 1 ||
                    AuraHelper.AuraEffectUserDefineList[0].StrobingEffect == 1 ||
                    AuraHelper.AuraEffectUserDefineList[0].StaticEffect == 1)
                {
                    HelperAuraZoneImageBrush(UriStr, 0, 0, false);
                }
            }
            else
            {
                for (int i = 0; i <= 1; i++)
                {
                    // A static zone is drawn as two parts, ..._zoneN_1.png and ..._zoneN_2.png,
                    // using the zone's first and second stored colours. Zone 1's parts go into
                    // AuraZone1 and AuraZone2, zone 2's into AuraZone3 and AuraZone4. A static G21
                    // zone therefore reads a second stored colour.
                    if (AuraHelper.AuraEffectUserDefineList[i].StaticEffect == 1)
                    {
                        UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone" + (i + 1).ToString() + "_1.png";
                        String UriStr2 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone" + (i + 1).ToString() + "_2.png";

                        BitmapImage bmp1 = new BitmapImage(new Uri(UriStr));
                        BitmapImage bmp2 = new BitmapImage(new Uri(UriStr2));

                        if (i == 0)
                        {
                            AuraZone1.ImageSource = colorhelper.BrushColor(AuraHelper.ColorDataClassList[i].zoneColor[0], bmp1);
                            AuraZone2.ImageSource = colorhelper.BrushColor(AuraHelper.ColorDataClassList[i].zoneColor[1], bmp2);
                        }
                        else
                        {
                            AuraZone3.ImageSource = colorhelper.BrushColor(AuraHelper.ColorDataClassList[i].zoneColor[0], bmp1);
                            AuraZone4.ImageSource = colorhelper.BrushColor(AuraHelper.ColorDataClassList[i].zoneColor[1], bmp2);
                        }
                    }
                    else if (AuraHelper.AuraEffectUserDefineList[i].PulseEffect == 1 ||
                             AuraHelper.AuraEffectUserDefineList[i].StrobingEffect == 1)
                    {
                        UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone" + (i + 1).ToString() + ".png";
                        BitmapImage bmp = new BitmapImage(new Uri(UriStr));

                        if (i == 0)
                        {
                            AuraZone1.ImageSource = colorhelper.BrushColor(AuraHelper.ColorDataClassList[i].zoneColor[0], bmp);
                        }
                        else
                        {
                            AuraZone3.ImageSource = colorhelper.BrushColor(AuraHelper.ColorDataClassList[i].zoneColor[0], bmp);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds the G21 pulse storyboards in the same way as G12_PulseEffect, with two
        /// differences. Zone 2 uses the WPFPulseEffectStoryBoard3 resource and WPFAnimationZone3 (i
        /// * 2 + 1 gives 1 and 3), which matches the AuraZone3 brush where G21 draws zone 2. The
        /// fade length also comes from the effect flags rather than from Speed.
        /// </summary>
        private void G21_PulseEffect()
        {
            PulseEffectStoryBoard1 = this.FindResource("WPFPulseEffectStoryBoard1") as Storyboard;
            PulseEffectStoryBoard2 = this.FindResource("WPFPulseEffectStoryBoard3") as Storyboard;

            PulseEffectStoryBoard1.Completed -= new EventHandler(G21_Zone1NextPulseColor);
            PulseEffectStoryBoard1.Stop();
            PulseEffectStoryBoard1.Children.Clear();
            PulseEffectStoryBoard2.Completed -= new EventHandler(G21_Zone2NextPulseColor);
            PulseEffectStoryBoard2.Stop();
            PulseEffectStoryBoard2.Children.Clear();
            int ZoneTotal = 0;
            if (AuraHelper.IsSynPage == 1)
            {
                ZoneTotal = 1;
            }
            else
            {
                ZoneTotal = 2;
            }

            for (int i = 0; i < ZoneTotal; i++)
            {
                Duration duration1;

                // Strobe (0.5 s) wins over any pulse speed; after that, slow gives 8 s, medium 6
                // s, and everything else 4 s.
                if (AuraHelper.AuraEffectUserDefineList[i].StrobingEffect == 1)
                {
                    duration1 = new Duration(TimeSpan.FromSeconds(0.5));
                }
                else if (AuraHelper.AuraEffectUserDefineList[i].PulseEffectSlow == 1)
                {
                    duration1 = new Duration(TimeSpan.FromSeconds(8.0));
                }
                else if (AuraHelper.AuraEffectUserDefineList[i].PulseEffectMedium == 1)
                {
                    duration1 = new Duration(TimeSpan.FromSeconds(6.0));
                }
                else
                {
                    duration1 = new Duration(TimeSpan.FromSeconds(4.0));
                }

                DoubleAnimation myAnimation1 = this.FindResource("WPFAnimationZone" + (i * 2 + 1).ToString()) as DoubleAnimation;
                myAnimation1.From = 1.0;
                myAnimation1.To = 0.0;
                myAnimation1.Duration = duration1;
                if (i == 0)
                {
                    PulseEffectStoryBoard1.Children.Add(myAnimation1);
                    PulseEffectStoryBoard1.Completed += new EventHandler(G21_Zone1NextPulseColor);
                    PulseEffectStoryBoard1.RepeatBehavior = new RepeatBehavior(1);
                }
                else if (i == 1)
                {
                    PulseEffectStoryBoard2.Children.Add(myAnimation1);
                    PulseEffectStoryBoard2.Completed += new EventHandler(G21_Zone2NextPulseColor);
                    PulseEffectStoryBoard2.RepeatBehavior = new RepeatBehavior(1);
                }
            }

            if (AuraHelper.AuraEffectUserDefineList[0].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[0].PulseEffect == 1 ||
                    AuraHelper.AuraEffectUserDefineList[0].StrobingEffect == 1)
                {
                    PulseEffectStoryBoard1.Begin();
                }

            }
            if (AuraHelper.AuraEffectUserDefineList[1].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[1].PulseEffect == 1 ||
                    AuraHelper.AuraEffectUserDefineList[1].StrobingEffect == 1)
                {
                    PulseEffectStoryBoard2.Begin();
                }
            }
        }
        #endregion

        //G20 & G31
        #region G20 & G31
        private void G20G31_Initial()
        {
            // Draws zones 1 to 4 (1 to 3 for G20) in their first colour. A zone with a wave effect
            // is passed IsWave true, so it starts black with a red drop shadow until the wave
            // handlers draw coloured frames into it.
            String UriStr = "";
            for (int i = 0; i < 4; i++)
            {
                //G20 少第四區
                if (AuraHelper.ModelName == "G20" && i == 3)
                {
                    Zone4Border.Visibility = Visibility.Collapsed;
                    break;
                }

                UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone" + (i + 1).ToString() + ".png";

                bool CurrentState = false;
                if (AuraHelper.AuraEffectUserDefineList[i].WaveEffect == 1)
                {
                    CurrentState = true;
                }
                HelperAuraZoneImageBrush(UriStr, i, 0, CurrentState);
            }
        }

        /// <summary>
        /// Rebuilds the pulse storyboards for zones 1 to 3; zone 4 of G31 has none. A storyboard
        /// gets its self-restarting Completed handler only when no wave zone also drives it: zone
        /// 1's needs zone 2 not waving, zone 2's needs zone 1 not waving, and zone 3's needs
        /// neither waving. Without the handler, WaveMaster or WaveSlave restarts that storyboard
        /// when the wave changes colour, which ties the pulse to the wave rhythm.
        /// </summary>
        private void G20G31_PulseEffect()
        {
            PulseEffectStoryBoard1 = this.FindResource("WPFPulseEffectStoryBoard1") as Storyboard;
            PulseEffectStoryBoard2 = this.FindResource("WPFPulseEffectStoryBoard2") as Storyboard;
            PulseEffectStoryBoard3 = this.FindResource("WPFPulseEffectStoryBoard3") as Storyboard;

            PulseEffectStoryBoard1.Completed -= new EventHandler(G20_Zone1NextPulseColor);
            PulseEffectStoryBoard1.Stop();
            PulseEffectStoryBoard1.Children.Clear();
            PulseEffectStoryBoard2.Completed -= new EventHandler(G20_Zone2NextPulseColor);
            PulseEffectStoryBoard2.Stop();
            PulseEffectStoryBoard2.Children.Clear();
            PulseEffectStoryBoard3.Completed -= new EventHandler(G20_Zone3NextPulseColor);
            PulseEffectStoryBoard3.Stop();
            PulseEffectStoryBoard3.Children.Clear();

            for (int i = 0; i < 3; i++)
            {
                Duration duration1;

                // Strobe gives 0.5 s, slow gives 8 s, and every other setting 4 s; unlike G21
                // there is no medium step.
                if (AuraHelper.AuraEffectUserDefineList[i].StrobingEffect == 1)
                {
                    duration1 = new Duration(TimeSpan.FromSeconds(0.5));
                }
                else if (AuraHelper.AuraEffectUserDefineList[i].PulseEffectSlow == 1)
                {
                    duration1 = new Duration(TimeSpan.FromSeconds(8.0));
                }
                else
                {
                    duration1 = new Duration(TimeSpan.FromSeconds(4.0));
                }

                DoubleAnimation myAnimation1 = this.FindResource("WPFAnimationZone" + (i + 1).ToString()) as DoubleAnimation;
                myAnimation1.From = 1.0;
                myAnimation1.To = 0.0;
                myAnimation1.Duration = duration1;
                if (i == 0)
                {
                    PulseEffectStoryBoard1.Children.Add(myAnimation1);
                    if (AuraHelper.AuraEffectUserDefineList[1].WaveEffect == 0)
                    {
                        PulseEffectStoryBoard1.Completed += new EventHandler(G20_Zone1NextPulseColor);
                    }
                    PulseEffectStoryBoard1.RepeatBehavior = new RepeatBehavior(1);
                }
                else if (i == 1)
                {
                    PulseEffectStoryBoard2.Children.Add(myAnimation1);
                    if (AuraHelper.AuraEffectUserDefineList[0].WaveEffect == 0)
                    {
                        PulseEffectStoryBoard2.Completed += new EventHandler(G20_Zone2NextPulseColor);
                    }
                    PulseEffectStoryBoard2.RepeatBehavior = new RepeatBehavior(1);
                }
                else if (i == 2)
                {
                    PulseEffectStoryBoard3.Children.Add(myAnimation1);
                    if (AuraHelper.AuraEffectUserDefineList[0].WaveEffect == 0 &&
                        AuraHelper.AuraEffectUserDefineList[1].WaveEffect == 0)
                    {
                        PulseEffectStoryBoard3.Completed += new EventHandler(G20_Zone3NextPulseColor);
                    }
                    PulseEffectStoryBoard3.RepeatBehavior = new RepeatBehavior(1);
                }
            }

            // Only powered zones with pulse or strobe start here. A storyboard left without a
            // handler plays a single fade and then waits for a wave handler to begin it again.
            if (AuraHelper.AuraEffectUserDefineList[0].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[0].PulseEffect == 1 ||
                    AuraHelper.AuraEffectUserDefineList[0].StrobingEffect == 1)
                {
                    PulseEffectStoryBoard1.Begin();
                }

            }
            if (AuraHelper.AuraEffectUserDefineList[1].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[1].PulseEffect == 1 ||
                    AuraHelper.AuraEffectUserDefineList[1].StrobingEffect == 1)
                {
                    PulseEffectStoryBoard2.Begin();
                }

            }
            if (AuraHelper.AuraEffectUserDefineList[2].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[2].PulseEffect == 1 ||
                    AuraHelper.AuraEffectUserDefineList[2].StrobingEffect == 1)
                {
                    PulseEffectStoryBoard3.Begin();
                }
            }
        }

        /// <summary>
        /// Completed handler for zone 1's pulse: steps zone 1's colour, redraws it and restarts the
        /// fade. With the 4 s pulse it also clocks zones 2 and 3 that are static with sec 4: their
        /// target is 4 / 4 = 1, and since the counter goes back to 1 on each match, every pulse
        /// steps their colour. A slow 8 s pulse returns early and leaves those zones to their own
        /// timers.
        /// </summary>
        private void G20_Zone1NextPulseColor(object sender, EventArgs e)
        {
            string UriStr = "";
            if (Zone1StaticColorIndex < AuraHelper.ColorDataClassList[0].colorCount - 1)
            {
                Zone1StaticColorIndex++;
            }
            else
            {
                Zone1StaticColorIndex = 0;
            }

            UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone1.png";
            HelperAuraZoneImageBrush(UriStr, 0, Zone1StaticColorIndex, false);
            PulseEffectStoryBoard1.Begin();

            if (AuraHelper.AuraEffectUserDefineList[0].PulseEffectSlow == 1)
            {
                return;
            }
            //ZoneConstruct3
            if (AuraHelper.AuraEffectUserDefineList[1].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[1].StaticEffect == 1)
                {
                    if (AuraHelper.ColorDataClassList[1].sec == 4)
                    {
                        int Timecost = AuraHelper.ColorDataClassList[1].sec;
                        if (Zone2_PulseCycle == Timecost / 4)
                        {
                            Zone2_PulseCycle = 1;
                            if (Zone2StaticColorIndex < AuraHelper.ColorDataClassList[1].colorCount - 1)
                            {
                                Zone2StaticColorIndex++;
                            }
                            else
                            {
                                Zone2StaticColorIndex = 0;
                            }

                            UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone2.png";
                            HelperAuraZoneImageBrush(UriStr, 1, Zone2StaticColorIndex, false);
                        }
                        else
                        {
                            Zone2_PulseCycle = Zone2_PulseCycle + 1;
                        }
                    }
                }
            }

            if (AuraHelper.AuraEffectUserDefineList[2].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[2].StaticEffect == 1)
                {
                    if (AuraHelper.ColorDataClassList[2].sec == 4)
                    {
                        int Timecost = AuraHelper.ColorDataClassList[2].sec;
                        if (Zone3_PulseCycle == Timecost / 4)
                        {
                            Zone3_PulseCycle = 1;
                            if (Zone3StaticColorIndex < AuraHelper.ColorDataClassList[2].colorCount - 1)
                            {
                                Zone3StaticColorIndex++;
                            }
                            else
                            {
                                Zone3StaticColorIndex = 0;
                            }

                            UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone3.png";
                            HelperAuraZoneImageBrush(UriStr, 2, Zone3StaticColorIndex, false);
                        }
                        else
                        {
                            Zone3_PulseCycle = Zone3_PulseCycle + 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zone 2 version of the handler above: steps zone 2 and, unless zone 2 pulses slowly,
        /// clocks the static colours of zones 1 and 3 when their sec is 4.
        /// </summary>
        private void G20_Zone2NextPulseColor(object sender, EventArgs e)
        {
            string UriStr = "";
            if (Zone2StaticColorIndex < AuraHelper.ColorDataClassList[1].colorCount - 1)
            {
                Zone2StaticColorIndex++;
            }
            else
            {
                Zone2StaticColorIndex = 0;
            }

            UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone2.png";
            HelperAuraZoneImageBrush(UriStr, 1, Zone2StaticColorIndex, false);
            PulseEffectStoryBoard2.Begin();

            if (AuraHelper.AuraEffectUserDefineList[1].PulseEffectSlow == 1)
            {
                return;
            }


            //ZoneConstruct3
            if (AuraHelper.AuraEffectUserDefineList[0].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[0].StaticEffect == 1)
                {
                    if (AuraHelper.ColorDataClassList[0].sec == 4)
                    {
                        int Timecost = AuraHelper.ColorDataClassList[0].sec;
                        if (Zone1_PulseCycle == Timecost / 4)
                        {
                            Zone1_PulseCycle = 1;
                            if (Zone1StaticColorIndex < AuraHelper.ColorDataClassList[0].colorCount - 1)
                            {
                                Zone1StaticColorIndex++;
                            }
                            else
                            {
                                Zone1StaticColorIndex = 0;
                            }

                            UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone1.png";
                            HelperAuraZoneImageBrush(UriStr, 0, Zone1StaticColorIndex, false);
                        }
                        else
                        {
                            Zone1_PulseCycle = Zone1_PulseCycle + 1;
                        }
                    }
                }
            }

            if (AuraHelper.AuraEffectUserDefineList[2].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[2].StaticEffect == 1)
                {
                    if (AuraHelper.ColorDataClassList[2].sec == 4)
                    {
                        int Timecost = AuraHelper.ColorDataClassList[2].sec;
                        if (Zone3_PulseCycle == Timecost / 4)
                        {
                            Zone3_PulseCycle = 1;
                            if (Zone3StaticColorIndex < AuraHelper.ColorDataClassList[2].colorCount - 1)
                            {
                                Zone3StaticColorIndex++;
                            }
                            else
                            {
                                Zone3StaticColorIndex = 0;
                            }

                            UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone3.png";
                            HelperAuraZoneImageBrush(UriStr, 2, Zone3StaticColorIndex, false);
                        }
                        else
                        {
                            Zone3_PulseCycle = Zone3_PulseCycle + 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zone 3 version. It clocks zone 1 only when zone 2 is also static, and zone 2 only when
        /// zone 1 is also static, so zone 3 acts as the clock only when both other zones are
        /// static.
        /// </summary>
        private void G20_Zone3NextPulseColor(object sender, EventArgs e)
        {
            string UriStr = "";
            if (Zone3StaticColorIndex < AuraHelper.ColorDataClassList[2].colorCount - 1)
            {
                Zone3StaticColorIndex++;
            }
            else
            {
                Zone3StaticColorIndex = 0;
            }

            UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone3.png";
            HelperAuraZoneImageBrush(UriStr, 2, Zone3StaticColorIndex, false);
            PulseEffectStoryBoard3.Begin();


            if (AuraHelper.AuraEffectUserDefineList[2].PulseEffectSlow == 1)
            {
                return;
            }

            //ZoneConstruct3
            if (AuraHelper.AuraEffectUserDefineList[0].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[0].StaticEffect == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[1].StaticEffect == 1)
                    {
                        if (AuraHelper.ColorDataClassList[0].sec == 4)
                        {
                            int Timecost = AuraHelper.ColorDataClassList[0].sec;
                            if (Zone1_PulseCycle == Timecost / 4)
                            {
                                Zone1_PulseCycle = 1;
                                if (Zone1StaticColorIndex < AuraHelper.ColorDataClassList[0].colorCount - 1)
                                {
                                    Zone1StaticColorIndex++;
                                }
                                else
                                {
                                    Zone1StaticColorIndex = 0;
                                }

                                UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone1.png";
                                HelperAuraZoneImageBrush(UriStr, 0, Zone1StaticColorIndex, false);
                            }
                            else
                            {
                                Zone1_PulseCycle = Zone1_PulseCycle + 1;
                            }
                        }
                    }
                }
            }

            if (AuraHelper.AuraEffectUserDefineList[1].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[1].StaticEffect == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[0].StaticEffect == 1)
                    {
                        if (AuraHelper.ColorDataClassList[1].sec == 4)
                        {
                            int Timecost = AuraHelper.ColorDataClassList[1].sec;
                            if (Zone2_PulseCycle == Timecost / 4)
                            {
                                Zone2_PulseCycle = 1;
                                if (Zone2StaticColorIndex < AuraHelper.ColorDataClassList[1].colorCount - 1)
                                {
                                    Zone2StaticColorIndex++;
                                }
                                else
                                {
                                    Zone2StaticColorIndex = 0;
                                }

                                UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone2.png";
                                HelperAuraZoneImageBrush(UriStr, 1, Zone2StaticColorIndex, false);
                            }
                            else
                            {
                                Zone2_PulseCycle = Zone2_PulseCycle + 1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Common
        /// </summary>
        /// <param name="totalOfZone"></param>
        private void AnimationSetting(int totalOfZone)
        {
            // Creates fresh timers for all four zones. For each of the first totalOfZone zones it
            // then sets an interval from the zone's effect, sets the speed fields, attaches the
            // model's tick handler and starts the timer; the other timers are created but never
            // started. The fields now hold the new objects, so earlier timers keep running unless
            // stopped first, which ResetAuraEffect does through TimerStop.
            Timer_Zone1_wave = new Timer();
            Timer_Zone2_wave = new Timer();
            Timer_Zone3_wave = new Timer();
            Timer_Zone4_wave = new Timer();

            List<Timer> TimerZones = new List<Timer>();
            TimerZones.Add(Timer_Zone1_wave);
            TimerZones.Add(Timer_Zone2_wave);
            TimerZones.Add(Timer_Zone3_wave);
            TimerZones.Add(Timer_Zone4_wave);

            for (int i = 0; i < totalOfZone; i++)
            {
                // Intervals in ms: static uses the zone's sec, e.g. sec 4 gives 4000. Slow wave
                // uses 41.666 and fast wave 20.833, so a 48-frame sweep takes about 2000 ms or
                // 1000 ms. Rainbow, comet and colour cycle use 50. An effect matching none of
                // these keeps the timer's default of 100 ms. A sec of 0 gives 0, which
                // System.Timers.Timer rejects with an exception.
                if (AuraHelper.AuraEffectUserDefineList[i].StaticEffect == 1)
                {
                    TimerZones[i].Interval = AuraHelper.ColorDataClassList[i].sec * 1000;
                }
                else if (AuraHelper.AuraEffectUserDefineList[i].WaveEffect == 1 && AuraHelper.AuraEffectUserDefineList[i].WaveEffectSlow == 1)
                {
                    TimerZones[i].Interval = 41.666;
                }
                else if (AuraHelper.AuraEffectUserDefineList[i].WaveEffect == 1 && AuraHelper.AuraEffectUserDefineList[i].WaveEffectFast == 1)
                {
                    TimerZones[i].Interval = 20.833;
                }
                else if (AuraHelper.AuraEffectUserDefineList[i].RainbowEffect == 1)
                {
                    TimerZones[i].Interval = 50;
                }
                else if (AuraHelper.AuraEffectUserDefineList[i].CometEffect == 1)
                {
                    TimerZones[i].Interval = 50;
                }
                else if (AuraHelper.AuraEffectUserDefineList[i].ColorCycleEffect == 1)
                {
                    TimerZones[i].Interval = 50;
                }

                // Speed sets the step sizes read by the tick handlers. Rainbow writes both hue
                // steps at once, and comet or flash-and-dash both shift distances, while colour
                // cycle writes only its own zone's step. Zones are handled in order, so a later
                // zone's choice overwrites a shared value set for an earlier zone; speeds other
                // than -2, 0 and 2 change nothing.
                switch (AuraHelper.AuraEffectUserDefineList[i].Speed)
                {
                    case -2:

                        if (AuraHelper.AuraEffectUserDefineList[i].RainbowEffect == 1)
                        {
                            RainbowAndColorCycleHUEIndex1_interval = 6;
                            RainbowAndColorCycleHUEIndex2_interval = 6;
                        }
                        else if (AuraHelper.AuraEffectUserDefineList[i].CometEffect == 1)
                        {
                            CometShiftDistanceAtOneTime1 = 13;
                            CometShiftDistanceAtOneTime2 = 8;
                        }
                        else if (AuraHelper.AuraEffectUserDefineList[i].FlashAndDashEffect == 1)
                        {
                            CometShiftDistanceAtOneTime1 = 20;
                            CometShiftDistanceAtOneTime2 = 15;
                        }
                        else if (AuraHelper.AuraEffectUserDefineList[i].ColorCycleEffect == 1)
                        {
                            if (i == 0)
                            {
                                RainbowAndColorCycleHUEIndex1_interval = 6;
                            }
                            else if (i == 1)
                            {
                                RainbowAndColorCycleHUEIndex2_interval = 6;
                            }
                        }
                        break;

                    case 0:
                        if (AuraHelper.AuraEffectUserDefineList[i].RainbowEffect == 1)
                        {
                            RainbowAndColorCycleHUEIndex1_interval = 4;
                            RainbowAndColorCycleHUEIndex2_interval = 4;
                        }
                        else if (AuraHelper.AuraEffectUserDefineList[i].CometEffect == 1)
                        {
                            CometShiftDistanceAtOneTime1 = 10;
                            CometShiftDistanceAtOneTime2 = 7;
                        }
                        else if (AuraHelper.AuraEffectUserDefineList[i].FlashAndDashEffect == 1)
                        {
                            CometShiftDistanceAtOneTime1 = 18;
                            CometShiftDistanceAtOneTime2 = 13;
                        }
                        else if (AuraHelper.AuraEffectUserDefineList[i].ColorCycleEffect == 1)
                        {
                            if (i == 0)
                            {
                                RainbowAndColorCycleHUEIndex1_interval = 4;
                            }
                            else if (i == 1)
                            {
                                RainbowAndColorCycleHUEIndex2_interval = 4;
                            }
                        }
                        break;

                    case 2:
                        if (AuraHelper.AuraEffectUserDefineList[i].RainbowEffect == 1)
                        {
                            RainbowAndColorCycleHUEIndex1_interval = 3;
                            RainbowAndColorCycleHUEIndex2_interval = 3;
                        }
                        else if (AuraHelper.AuraEffectUserDefineList[i].CometEffect == 1)
                        {
                            CometShiftDistanceAtOneTime1 = 8;
                            CometShiftDistanceAtOneTime2 = 6;
                        }
                        else if (AuraHelper.AuraEffectUserDefineList[i].FlashAndDashEffect == 1)
                        {
                            CometShiftDistanceAtOneTime1 = 16;
                            CometShiftDistanceAtOneTime2 = 11;
                        }
                        else if (AuraHelper.AuraEffectUserDefineList[i].ColorCycleEffect == 1)
                        {
                            if (i == 0)
                            {
                                RainbowAndColorCycleHUEIndex1_interval = 2;
                            }
                            else if (i == 1)
                            {
                                RainbowAndColorCycleHUEIndex2_interval = 2;
                            }
                        }
                        break;

                    default:
                        break;
                }

                // G20/G31 attach one fixed handler per zone whatever the effect; the handlers
                // check Power and the effect flags on every tick themselves.
                if (AuraHelper.ModelName == "G20" | AuraHelper.ModelName == "G31")
                {
                    switch (i)
                    {
                        case 0:
                            //Animation
                            TimerZones[i].Elapsed += new ElapsedEventHandler(G20G31MasterWave_Elapsed);
                            break;

                        case 1:
                            //Animation
                            TimerZones[i].Elapsed += new ElapsedEventHandler(G20G31SlaveWave_Elapsed);
                            break;

                        case 2:
                            //Animation
                            TimerZones[i].Elapsed += new ElapsedEventHandler(G20G31Zone3_Elapsed);
                            break;
                    }
                }
                else if (AuraHelper.ModelName == "G12")
                {
                    switch (i)
                    {
                        // G12 captures the 1-based zone number in a lambda. A static zone steps
                        // its colour on each tick; any other effect goes to G12RainBowAndComet. On
                        // the sync page zone 2 gets no handler, but its timer is still started
                        // below.
                        case 0:
                            if (AuraHelper.AuraEffectUserDefineList[i].StaticEffect == 1)
                            {
                                TimerZones[i].Elapsed += new ElapsedEventHandler((sender, e) => StaticEffect(sender, e, 1));
                            }
                            else
                            {
                                TimerZones[i].Elapsed += new ElapsedEventHandler((sender, e) => G12RainBowAndComet(sender, e, 1));
                            }
                            break;

                        case 1:
                            if (AuraHelper.IsSynPage == 0)
                            {
                                if (AuraHelper.AuraEffectUserDefineList[i].StaticEffect == 1)
                                {
                                    TimerZones[i].Elapsed += new ElapsedEventHandler((sender, e) => StaticEffect(sender, e, 2));
                                }
                                else
                                {
                                    TimerZones[i].Elapsed += new ElapsedEventHandler((sender, e) => G12RainBowAndComet(sender, e, 2));
                                }
                            }
                            break;
                    }
                }
                else if (AuraHelper.ModelName == "G21")
                {
                    TimerZones[i].Elapsed -= new ElapsedEventHandler((sender, e) => G21RainBowAndComet(sender, e, (i + 1)));

                    // G21 attaches G21RainBowAndComet only to zones that are not static; a static
                    // G21 zone's timer runs without a drawing handler, and its colours stay as
                    // G21_Initial drew them.
                    switch (i)
                    {
                        case 0:
                            if (AuraHelper.AuraEffectUserDefineList[i].StaticEffect != 1)
                            {
                                TimerZones[i].Elapsed += new ElapsedEventHandler((sender, e) => G21RainBowAndComet(sender, e, 1));
                            }
                            break;
                        case 1:
                            if (AuraHelper.IsSynPage == 0)
                            {
                                if (AuraHelper.AuraEffectUserDefineList[i].StaticEffect != 1)
                                {
                                    TimerZones[i].Elapsed += new ElapsedEventHandler((sender, e) => G21RainBowAndComet(sender, e, 2));
                                }
                            }
                            break;
                    }
                }
                // Each started timer keeps firing until TimerStop, because AutoReset is left at
                // its default of true. Ticks arrive on thread-pool threads, which is why every
                // handler goes through Dispatcher.Invoke.
                TimerZones[i].Start();
            }
        }

        ///<summary>
        ///WaveMaster底層,監聽
        /// </summary> 
        private void WaveMaster(string State)
        {
            // Plays one frame of the zone 1 wave and, after enough full sweeps, changes colours.
            // CountTimes is 4 sweeps for a fast wave (about 1 s each) and 2 for a slow one (about
            // 2 s each), so either way the colour changes about every 4 s. At that point it also
            // clocks zones 2 and 3: static ones with sec 4 or 8 step every 1 or 2 rounds, and
            // pulsing ones step and restart their fade every round (fast) or every second round.
            int CountTimes = AuraHelper.AuraEffectUserDefineList[0].WaveEffectFast == 1 ? 4 : 2;
            if (WaveMasterCount == CountTimes)
            {
                //Zone1主打色重設
                if (Zone1StaticColorIndex < AuraHelper.ColorDataClassList[0].colorCount - 1)
                {
                    Zone1StaticColorIndex++;
                }
                else
                {
                    Zone1StaticColorIndex = 0;
                }

                WaveMasterCount = 0;

                //ZoneConstruct3
                if (AuraHelper.AuraEffectUserDefineList[1].Power == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[1].StaticEffect == 1)
                    {
                        //控制多區靜態循環時間
                        if (AuraHelper.ColorDataClassList[1].sec == 4 || AuraHelper.ColorDataClassList[1].sec == 8)
                        {
                            int Timecost = AuraHelper.ColorDataClassList[1].sec;
                            // Timecost / 4 turns seconds into wave rounds of about 4 s: sec 4
                            // gives 1 and sec 8 gives 2. With sec 8, a counter at 1 becomes 2 on
                            // one round and matches on the next, resetting to 1 and stepping the
                            // colour.
                            if (Zone2_PulseCycle == Timecost / 4)
                            {
                                Zone2_PulseCycle = 1;
                                if (Zone2StaticColorIndex < AuraHelper.ColorDataClassList[1].colorCount - 1)
                                {
                                    Zone2StaticColorIndex++;
                                }
                                else
                                {
                                    Zone2StaticColorIndex = 0;
                                }

                                String UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone2.png";
                                HelperAuraZoneImageBrush(UriStr, 1, Zone2StaticColorIndex, false);
                            }
                            else
                            {
                                Zone2_PulseCycle = Zone2_PulseCycle + 1;
                            }
                        }
                    }
                }
                if (AuraHelper.AuraEffectUserDefineList[2].Power == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[2].StaticEffect == 1)
                    {
                        //控制多區靜態循環時間
                        if (AuraHelper.ColorDataClassList[2].sec == 4 || AuraHelper.ColorDataClassList[2].sec == 8)
                        {
                            int Timecost = AuraHelper.ColorDataClassList[2].sec;
                            if (Zone3_PulseCycle == Timecost / 4)
                            {
                                Zone3_PulseCycle = 1;
                                if (Zone3StaticColorIndex < AuraHelper.ColorDataClassList[2].colorCount - 1)
                                {
                                    Zone3StaticColorIndex++;
                                }
                                else
                                {
                                    Zone3StaticColorIndex = 0;
                                }

                                String UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone3.png";
                                HelperAuraZoneImageBrush(UriStr, 2, Zone3StaticColorIndex, false);
                            }
                            else
                            {
                                Zone3_PulseCycle = Zone3_PulseCycle + 1;
                            }
                        }
                    }
                }
                // Pulse zones are restarted from here because G20G31_PulseEffect left off their
                // Completed handlers while zone 1 waves. PulseCount 1 restarts the fade every
                // round and 2 every second round.
                if (AuraHelper.AuraEffectUserDefineList[1].PulseEffect == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[1].Power == 1)
                    {
                        int PulseCount = AuraHelper.AuraEffectUserDefineList[1].PulseEffectFast == 1 ? 1 : 2;
                        if (Zone2_PulseCycle == PulseCount)
                        {
                            Zone2_PulseCycle = 1;
                            if (Zone2StaticColorIndex < AuraHelper.ColorDataClassList[1].colorCount - 1)
                            {
                                Zone2StaticColorIndex++;
                            }
                            else
                            {
                                Zone2StaticColorIndex = 0;
                            }

                            String UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone2.png";
                            HelperAuraZoneImageBrush(UriStr, 1, Zone2StaticColorIndex, false);
                            PulseEffectStoryBoard2.Begin();
                        }
                        else
                        {
                            Zone2_PulseCycle = Zone2_PulseCycle + 1;
                        }
                    }
                }
                if (AuraHelper.AuraEffectUserDefineList[2].PulseEffect == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[2].Power == 1)
                    {
                        int PulseCount = AuraHelper.AuraEffectUserDefineList[2].PulseEffectFast == 1 ? 1 : 2;

                        if (Zone3_PulseCycle == PulseCount)
                        {
                            Zone3_PulseCycle = 1;
                            if (Zone3StaticColorIndex < AuraHelper.ColorDataClassList[2].colorCount - 1)
                            {
                                Zone3StaticColorIndex++;
                            }
                            else
                            {
                                Zone3StaticColorIndex = 0;
                            }

                            String UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone3.png";
                            HelperAuraZoneImageBrush(UriStr, 2, Zone3StaticColorIndex, false);
                            PulseEffectStoryBoard3.Begin();
                        }
                        else
                        {
                            Zone3_PulseCycle = Zone3_PulseCycle + 1;
                        }
                    }
                }
            }

            //波浪撥放
            String UriStr1 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/zone1_wave/" + WaveMasterBmpIndex + ".png";
            // The frame URI is built before the index moves, so going up shows frame 1 first. Up
            // runs from 1 to 48 and wraps to 1; Down runs from 48 to 1 and wraps to 48. Only the
            // wrap counts as a finished sweep, so a fast wave at 20.833 ms needs about 1 s per
            // count.
            if (State == "Up")
            {
                if (WaveMasterBmpIndex < 48)
                {
                    WaveMasterBmpIndex++;
                }
                else
                {
                    WaveMasterBmpIndex = 1;
                    WaveMasterCount++;
                }
            }
            else if (State == "Down")
            {
                if (WaveMasterBmpIndex > 1)
                {
                    WaveMasterBmpIndex--;
                }
                else
                {
                    WaveMasterBmpIndex = 48;
                    WaveMasterCount++;
                }
            }
            // The frame is drawn in zone 1's current colour; IsWave is false here, so wave frames
            // are coloured rather than black.
            HelperAuraZoneImageBrush(UriStr1, 0, Zone1StaticColorIndex, false);
        }

        /// <summary>
        /// Timer handler for G12 static zones: on each tick it steps the zone's colour and redraws
        /// the zone; zoneIndex is 1-based. The current index is copied into a local first, and the
        /// stepping and the write-back to the field happen inside the UI-thread action after
        /// drawing. On the sync page the allZone image is used whichever zone ticks.
        /// </summary>
        public void StaticEffect(object sender, EventArgs e, int zoneIndex)
        {
            String UriStr = "";
            int zoneColorIndex = 0;

            switch (zoneIndex)
            {
                case 1:
                    zoneColorIndex = Zone1StaticColorIndex;
                    break;

                case 2:
                    zoneColorIndex = Zone2StaticColorIndex;
                    break;

                case 3:
                    zoneColorIndex = Zone3StaticColorIndex;
                    break;

                case 4:
                    zoneColorIndex = Zone4StaticColorIndex;
                    break;
            }

            Action dispatchedAction = new Action(() =>
            {
                if (zoneColorIndex < AuraHelper.ColorDataClassList[(zoneIndex - 1)].colorCount - 1)
                {
                    zoneColorIndex++;
                }
                else
                {
                    zoneColorIndex = 0;
                }

                if (AuraHelper.IsSynPage == 1)
                {
                    UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_allZone.png";
                }
                else
                {
                    UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone" + zoneIndex + ".png";
                }

                HelperAuraZoneImageBrush(UriStr, (zoneIndex - 1), zoneColorIndex, false);

                switch (zoneIndex)
                {
                    case 1:
                        Zone1StaticColorIndex = zoneColorIndex;
                        break;
                    case 2:
                        Zone2StaticColorIndex = zoneColorIndex;
                        break;
                    case 3:
                        Zone3StaticColorIndex = zoneColorIndex;
                        break;
                    case 4:
                        Zone4StaticColorIndex = zoneColorIndex;
                        break;
                }
            });
            // Invoke is synchronous, so the timer callback waits until the UI thread has drawn the
            // new colour.
            this.Dispatcher.Invoke(dispatchedAction);
        }

        /// <summary>
        /// Per-tick drawing for G12 rainbow, colour cycle, flash-and-dash and comet. The rainbow
        /// and colour-cycle branches test the zone that owns the timer, while the comet branch
        /// tests the selected AuraHelper.ZoneIndex instead. All drawing runs inside
        /// Dispatcher.Invoke because the brushes belong to the UI thread.
        /// </summary>
        public void G12RainBowAndComet(object sender, EventArgs e, int zoneIndex)
        {
            String UriStr1 = ""; String UriStr2 = "";
            Action dispatchedAction = new Action(() =>
            {
                if (AuraHelper.AuraEffectUserDefineList[zoneIndex - 1].Power == 1 &&
                    AuraHelper.AuraEffectUserDefineList[zoneIndex - 1].RainbowEffect == 1)
                {
                    UriStr1 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g12_zone1.png";
                    UriStr2 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g12_zone2.png";
                    //同步
                    if (AuraHelper.IsSynPage == 1 || (AuraHelper.AuraEffectUserDefineList[0].RainbowEffect == 1 && AuraHelper.AuraEffectUserDefineList[1].RainbowEffect == 1))
                    {
                        G12Rainbow(UriStr1, "NonForLogo", RainbowAndColorCycleHUEIndex1_interval, AuraZone1, "RainbowHUEIndex1");
                        G12Rainbow(UriStr2, "Horizontal", RainbowAndColorCycleHUEIndex1_interval, AuraZone2, "RainbowHUEIndex2");
                    }
                    else
                    {
                        if (zoneIndex == 1)
                        {
                            G12Rainbow(UriStr1, "NonForLogo", RainbowAndColorCycleHUEIndex1_interval, AuraZone1, "RainbowHUEIndex1");
                        }
                        else if (zoneIndex == 2)
                        {
                            G12Rainbow(UriStr2, "Horizontal", RainbowAndColorCycleHUEIndex1_interval, AuraZone2, "RainbowHUEIndex2");
                        }
                    }
                }
                else if (AuraHelper.AuraEffectUserDefineList[zoneIndex - 1].Power == 1 &&
                         AuraHelper.AuraEffectUserDefineList[zoneIndex - 1].ColorCycleEffect == 1)
                {
                    if (AuraHelper.IsSynPage == 1)
                    {
                        UriStr1 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g12_allZone.png";
                        G12Rainbow(UriStr1, "Non", RainbowAndColorCycleHUEIndex1_interval, AuraZone1, "RainbowHUEIndex1");
                    }
                    else
                    {
                        UriStr1 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone" + zoneIndex + ".png";

                        // With equal speeds, zone 2's hue is copied into zone 1 before drawing, so
                        // two colour-cycle zones at the same speed stay in phase.
                        if (AuraHelper.AuraEffectUserDefineList[0].Speed == AuraHelper.AuraEffectUserDefineList[1].Speed)
                        {
                            RainbowHUEIndex1 = RainbowHUEIndex2;
                        }

                        if (zoneIndex == 1)
                        {
                            G12Rainbow(UriStr1, "Non", RainbowAndColorCycleHUEIndex1_interval, AuraZone1, "RainbowHUEIndex1");
                        }
                        else if (zoneIndex == 2)
                        {
                            G12Rainbow(UriStr1, "Non", RainbowAndColorCycleHUEIndex2_interval, AuraZone2, "RainbowHUEIndex2");
                        }
                    }
                }
                else
                {
                    // Comets are drawn into AuraZone2 (horizontal) and AuraZone3 (vertical).
                    // Flash-and-dash uses a comet size of 18 with spacings of 30 and 20, and the
                    // plain comet uses size 20 horizontally. Comet returns each new position,
                    // which is stored for the next tick.
                    if (AuraHelper.AuraEffectUserDefineList[(AuraHelper.ZoneIndex - 1)].Power == 1 &&
                        AuraHelper.AuraEffectUserDefineList[(AuraHelper.ZoneIndex - 1)].FlashAndDashEffect == 1)
                    {
                        UriStr1 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g12_comet1.png";
                        CometBrushColorIndex1 = Comet(UriStr1, "Horizontal", AuraZone2, 18, CometShiftDistanceAtOneTime1, CometBrushColorIndex1, 30);

                        UriStr2 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g12_comet2.png";
                        CometBrushColorIndex2 = Comet(UriStr2, "Vertical", AuraZone3, 18, CometShiftDistanceAtOneTime2, CometBrushColorIndex2, 20);
                    }
                    else if (AuraHelper.AuraEffectUserDefineList[(AuraHelper.ZoneIndex - 1)].Power == 1 &&
                             AuraHelper.AuraEffectUserDefineList[(AuraHelper.ZoneIndex - 1)].CometEffect == 1)
                    {
                        UriStr1 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g12_comet1.png";
                        CometBrushColorIndex1 = Comet(UriStr1, "Horizontal", AuraZone2, 20, CometShiftDistanceAtOneTime1, CometBrushColorIndex1, 20);

                        UriStr2 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g12_comet2.png";
                        CometBrushColorIndex2 = Comet(UriStr2, "Vertical", AuraZone3, 18, CometShiftDistanceAtOneTime2, CometBrushColorIndex2, 20);
                    }
                }
            });
            this.Dispatcher.Invoke(dispatchedAction);
        }
        /// <summary>
        /// G21 version of G12RainBowAndComet. It does not read the speed fields: the hue step is
        /// always 5, and comet sizes, shift distances and spacing are literals in each branch. Zone
        /// 2 is drawn as two image parts in separate brushes, ..._zone2_1 vertical and ..._zone2_2
        /// horizontal. The plain-comet branches pass a spacing of 0, which Comet forwards only to
        /// the flash-and-dash drawing.
        /// </summary>
        public void G21RainBowAndComet(object sender, EventArgs e, int zoneIndex)
        {
            String UriStr2 = ""; String UriStr3 = "";
            Action dispatchedAction = new Action(() =>
            {
                if (AuraHelper.AuraEffectUserDefineList[zoneIndex - 1].Power == 1 &&
                    AuraHelper.AuraEffectUserDefineList[zoneIndex - 1].RainbowEffect == 1)
                {
                    if (AuraHelper.IsSynPage == 1 || (AuraHelper.AuraEffectUserDefineList[0].RainbowEffect == 1 && AuraHelper.AuraEffectUserDefineList[1].RainbowEffect == 1))
                    {
                        UriStr2 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g21_RainbowAndComet_zone1.png";
                        UriStr3 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g21_zone2_2.png";
                        G12Rainbow(UriStr2, "Vertical", 5, AuraZone1, "RainbowHUEIndex1");
                        G12Rainbow(UriStr3, "Horizontal", 5, AuraZone3, "RainbowHUEIndex2");
                    }
                    else
                    {
                        if (zoneIndex == 1)
                        {
                            UriStr2 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone" + zoneIndex + ".png";
                            G12Rainbow(UriStr2, "Vertical", 5, AuraZone1, "RainbowHUEIndex1");
                        }
                        else if (zoneIndex == 2)
                        {
                            //Rainbow
                            UriStr2 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g21_zone2_1.png";
                            UriStr3 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g21_zone2_2.png";

                            // Zone 2's vertical part uses RainbowHUEIndex1 and its horizontal part
                            // RainbowHUEIndex2, so the two parts keep separate hue positions.
                            G12Rainbow(UriStr2, "Vertical", 5, AuraZone3, "RainbowHUEIndex1");
                            G12Rainbow(UriStr3, "Horizontal", 5, AuraZone4, "RainbowHUEIndex2");
                        }
                    }
                }
                else if (AuraHelper.AuraEffectUserDefineList[zoneIndex - 1].Power == 1 &&
                         AuraHelper.AuraEffectUserDefineList[zoneIndex - 1].ColorCycleEffect == 1)
                {
                    if (AuraHelper.IsSynPage == 1)
                    {
                        UriStr2 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g21_allZone.png";
                        G12Rainbow(UriStr2, "Non", 5, AuraZone1, "RainbowHUEIndex1");
                    }
                    else
                    {
                        UriStr2 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone" + zoneIndex + ".png";

                        if (zoneIndex == 1)
                        {
                            G12Rainbow(UriStr2, "Non", 5, AuraZone1, "RainbowHUEIndex1");
                        }
                        else if (zoneIndex == 2)
                        {
                            G12Rainbow(UriStr2, "Non", 5, AuraZone3, "RainbowHUEIndex1");
                        }
                    }
                }
                else if (AuraHelper.AuraEffectUserDefineList[zoneIndex - 1].Power == 1 &&
                         AuraHelper.AuraEffectUserDefineList[zoneIndex - 1].FlashAndDashEffect == 1)
                {
                    // Flash-and-dash and comet both go through Comet, which reads the flags of
                    // AuraHelper.ZoneIndex to choose which of the two drawings to produce.
                    if (AuraHelper.IsSynPage == 1)
                    {
                        UriStr2 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g21_RainbowAndComet_zone1.png";
                        UriStr3 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g21_zone2_2.png";
                        CometBrushColorIndex1 = Comet(UriStr2, "Vertical", AuraZone1, 40, 20, CometBrushColorIndex1, 60);
                        CometBrushColorIndex2 = Comet(UriStr3, "Horizontal", AuraZone2, 40, 22, CometBrushColorIndex2, 60);
                    }
                    else
                    {
                        if (zoneIndex == 1)
                        {
                            UriStr2 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g21_zone1.png";
                            CometBrushColorIndex1 = Comet(UriStr2, "Vertical", AuraZone1, 40, 22, CometBrushColorIndex1, 50);
                        }
                        else if (zoneIndex == 2)
                        {
                            UriStr2 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g21_zone2_1.png";
                            UriStr3 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g21_zone2_2.png";
                            CometBrushColorIndex2 = Comet(UriStr2, "Vertical", AuraZone2, 30, 22, CometBrushColorIndex2, 50);
                            CometBrushColorIndex3 = Comet(UriStr3, "Horizontal", AuraZone3, 20, 20, CometBrushColorIndex3, 50);
                        }
                    }
                }
                else if (AuraHelper.AuraEffectUserDefineList[zoneIndex - 1].Power == 1 &&
                         AuraHelper.AuraEffectUserDefineList[zoneIndex - 1].CometEffect == 1)
                {
                    if (AuraHelper.IsSynPage == 1)
                    {
                        UriStr2 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g21_RainbowAndComet_zone1.png";
                        UriStr3 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g21_zone2_2.png";
                        CometBrushColorIndex1 = Comet(UriStr2, "Vertical", AuraZone1, 50, 20, CometBrushColorIndex1, 0);
                        CometBrushColorIndex2 = Comet(UriStr3, "Horizontal", AuraZone2, 20, 22, CometBrushColorIndex2, 0);
                    }
                    else
                    {
                        if (zoneIndex == 1)
                        {
                            UriStr2 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g21_zone1.png";
                            CometBrushColorIndex1 = Comet(UriStr2, "Vertical", AuraZone1, 30, 22, CometBrushColorIndex1, 0);
                        }
                        else if (zoneIndex == 2)
                        {
                            UriStr2 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g21_zone2_1.png";
                            UriStr3 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_g21_zone2_2.png";
                            CometBrushColorIndex2 = Comet(UriStr2, "Vertical", AuraZone2, 30, 22, CometBrushColorIndex2, 0);
                            CometBrushColorIndex3 = Comet(UriStr3, "Horizontal", AuraZone3, 20, 20, CometBrushColorIndex3, 0);
                        }
                    }
                }
            });
            this.Dispatcher.Invoke(dispatchedAction);
        }

        /// <summary>
        /// Steps one of the two hue indexes and draws the image through
        /// ColorHelper.RainbowAnimation with that hue and the given direction. The hue rises when
        /// the selected zone (AuraHelper.ZoneIndex) has WaveEffectLeft or the direction is Non, and
        /// falls otherwise. The last argument is a name: RainbowHUEIndex1 selects that field, and
        /// any other string selects RainbowHUEIndex2.
        /// </summary>
        private void G12Rainbow(string UriStr, string direction, int HUEinterval, ImageBrush area, string RainbowHUEIndex)
        {
            int index = 0;
            if (AuraHelper.AuraEffectUserDefineList[(AuraHelper.ZoneIndex - 1)].WaveEffectLeft == 1 || direction == "Non")
            {
                if (RainbowHUEIndex == "RainbowHUEIndex1")
                {
                    index = RainbowHUEIndex1;
                    // Rising: add the step while below 360, otherwise restart at 0. With step 6:
                    // ..., 354, 360, then 0. All steps used here (2 to 6) divide 360 evenly. With
                    // step 4 a full turn takes 90 steps plus the wrap, about 4.55 s at 50 ms
                    // ticks.
                    if (index < 360)
                    {
                        index = index + HUEinterval;
                    }
                    else
                    {
                        index = 0;
                    }
                    RainbowHUEIndex1 = index;
                }
                else
                {
                    index = RainbowHUEIndex2;
                    if (index < 360)
                    {
                        index = index + HUEinterval;
                    }
                    else
                    {
                        index = 0;
                    }
                    RainbowHUEIndex2 = index;
                }
            }
            else
            {
                if (RainbowHUEIndex == "RainbowHUEIndex1")
                {
                    index = RainbowHUEIndex1;
                    // Falling: subtract while strictly above the step, otherwise jump to 360. With
                    // step 5 from 12: 7, 2, then 360, because 2 is not above 5.
                    if (index > HUEinterval)
                    {
                        index = index - HUEinterval;
                    }
                    else
                    {
                        index = 360;
                    }
                    RainbowHUEIndex1 = index;
                }
                else
                {
                    index = RainbowHUEIndex2;
                    if (index > HUEinterval)
                    {
                        index = index - HUEinterval;
                    }
                    else
                    {
                        index = 360;
                    }
                    RainbowHUEIndex2 = index;
                }
            }

            BitmapImage bmp1 = new BitmapImage(new Uri(UriStr));
            area.ImageSource = colorhelper.RainbowAnimation(index, bmp1, direction);
        }

        /// <summary>
        /// Advances one comet along an image and draws it. direction picks the image width
        /// (Horizontal) or height (anything else) as the track length; the position moves by
        /// shiftDistanceAtOneTime per call and is returned for the caller to store. cometArea and
        /// distanceBetweenTheComet are passed through to ColorHelper unchanged.
        /// </summary>
        private double Comet(string UriStr, string direction, ImageBrush area, int cometArea, int shiftDistanceAtOneTime, double CometBrushColorIndex, int distanceBetweenTheComet)
        {
            BitmapImage bmp1 = new BitmapImage(new Uri(UriStr));
            double imageSize;
            if (direction == "Horizontal")
            {
                imageSize = bmp1.Width;
            }
            else
            {
                imageSize = bmp1.Height;
            }

            // Example: width 200 and shift 10 give positions 10, 20, ..., 200 over 20 ticks; on
            // the next tick 200 is no longer below 200, so the comet restarts. At 50 ms ticks one
            // pass takes about 1.05 s.
            if (CometBrushColorIndex < imageSize)
            {
                CometBrushColorIndex = CometBrushColorIndex + shiftDistanceAtOneTime;
            }
            else
            {
                // Reaching the end restarts this comet and also zeroes the first two position
                // fields, so a partner comet drawn later in the same tick starts again too. The
                // next colour of the selected zone then becomes CometColor.
                CometBrushColorIndex = 0;
                CometBrushColorIndex1 = 0;
                CometBrushColorIndex2 = 0;

                if (CometZoneColorIndex < AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].colorCount - 1)
                {
                    CometZoneColorIndex++;
                }
                else
                {
                    CometZoneColorIndex = 0;
                }

                CometColor.A = 255;
                CometColor.R = AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].zoneColor[CometZoneColorIndex].R;
                CometColor.G = AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].zoneColor[CometZoneColorIndex].G;
                CometColor.B = AuraHelper.ColorDataClassList[AuraHelper.ZoneIndex - 1].zoneColor[CometZoneColorIndex].B;
            }

            // A plain comet is drawn when CometEffect is set without flash-and-dash, and
            // flash-and-dash when both flags are set. With CometEffect 0 the brush keeps its old
            // image, though the position still moves.
            if (AuraHelper.AuraEffectUserDefineList[AuraHelper.ZoneIndex - 1].CometEffect == 1 && AuraHelper.AuraEffectUserDefineList[AuraHelper.ZoneIndex - 1].FlashAndDashEffect == 0)
            {
                area.ImageSource = colorhelper.CometAnimation(CometColor, bmp1, cometArea, CometBrushColorIndex, direction);
            }
            else if (AuraHelper.AuraEffectUserDefineList[AuraHelper.ZoneIndex - 1].CometEffect == 1 && AuraHelper.AuraEffectUserDefineList[AuraHelper.ZoneIndex - 1].FlashAndDashEffect == 1)
            {
                area.ImageSource = colorhelper.FlashAndDashAnimation(CometColor, bmp1, cometArea, CometBrushColorIndex, direction, distanceBetweenTheComet);
            }

            return CometBrushColorIndex;
        }

        /// <summary>
        /// Zone 1 timer handler for G20/G31. A powered static zone 1 steps its colour on every
        /// tick, that is every sec seconds. Otherwise a powered waving zone 1 plays one frame up or
        /// down.
        /// </summary>
        public void G20G31MasterWave_Elapsed(object sender, EventArgs e)
        {
            Action dispatchedAction = new Action(() =>
            {
                //靜態色覆蓋功能:Static Over Background
                if (AuraHelper.AuraEffectUserDefineList[0].Power == 1 && AuraHelper.AuraEffectUserDefineList[0].StaticEffect == 1)
                {
                    //多區靜態色 && 四區2秒循環 &&
                    if (AuraHelper.AuraEffectUserDefineList[1].Power == 1 && AuraHelper.AuraEffectUserDefineList[1].WaveEffect == 1)
                    {
                        // The early returns cover cases where zone 2's wave or a fast pulse on
                        // zone 2 or 3 is set to step zone 1's static colour on its own cycle; the
                        // tick then leaves zone 1 alone, so the colour is not stepped twice.
                        if (AuraHelper.ColorDataClassList[0].sec == 4 || AuraHelper.ColorDataClassList[0].sec == 8)
                        {
                            return;
                        }
                    }

                    if (AuraHelper.AuraEffectUserDefineList[1].Power == 1 && AuraHelper.AuraEffectUserDefineList[1].PulseEffect == 1 && AuraHelper.AuraEffectUserDefineList[1].PulseEffectFast == 1 && AuraHelper.ColorDataClassList[0].sec == 4)
                    {
                        return;
                    }

                    if (AuraHelper.AuraEffectUserDefineList[2].Power == 1 && AuraHelper.AuraEffectUserDefineList[2].PulseEffect == 1 && AuraHelper.AuraEffectUserDefineList[2].PulseEffectFast == 1 && AuraHelper.ColorDataClassList[0].sec == 4)
                    {
                        return;
                    }

                    if (Zone1StaticColorIndex < AuraHelper.ColorDataClassList[0].colorCount - 1)
                    {
                        Zone1StaticColorIndex++;
                    }
                    else
                    {
                        Zone1StaticColorIndex = 0;
                    }

                    String UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone1.png";
                    HelperAuraZoneImageBrush(UriStr, 0, Zone1StaticColorIndex, false);
                }
                else
                {
                    if (AuraHelper.AuraEffectUserDefineList[0].Power == 1 && AuraHelper.AuraEffectUserDefineList[0].WaveEffect == 1 && AuraHelper.AuraEffectUserDefineList[0].WaveEffectUp == 1)
                    {
                        WaveMaster("Up");
                    }
                    else if (AuraHelper.AuraEffectUserDefineList[0].Power == 1 && AuraHelper.AuraEffectUserDefineList[0].WaveEffect == 1 && AuraHelper.AuraEffectUserDefineList[0].WaveEffectDown == 1)
                    {
                        WaveMaster("Down");
                    }
                }
            });
            this.Dispatcher.Invoke(dispatchedAction);
        }

        /// <summary>
        /// Zone 2 version of WaveMaster, with its own frame index, its own sweep count and frames
        /// from zone2_wave. On each colour change it clocks the static colours of zones 1 and 3 by
        /// the same sec / 4 rule and restarts zone 1's pulse. It restarts zone 3's pulse only when
        /// zone 1 is not a powered wave, since WaveMaster handles zone 3 in that case.
        /// </summary>
        private void WaveSlave(string State)
        {
            int CountTimes = AuraHelper.AuraEffectUserDefineList[1].WaveEffectFast == 1 ? 4 : 2;

            //wave effect done one times
            if (WaveSlaveCount == CountTimes)
            {
                //Zone2主打色重設
                if (Zone2StaticColorIndex < AuraHelper.ColorDataClassList[1].colorCount - 1)
                {
                    Zone2StaticColorIndex++;
                }
                else
                {
                    Zone2StaticColorIndex = 0;
                }

                WaveSlaveCount = 0;

                //ZoneConstruct3 StaticEffect
                if (AuraHelper.AuraEffectUserDefineList[0].Power == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[0].StaticEffect == 1)
                    {
                        //控制多區靜態循環時間
                        if (AuraHelper.ColorDataClassList[0].sec == 4 || AuraHelper.ColorDataClassList[0].sec == 8)
                        {
                            int Timecost = AuraHelper.ColorDataClassList[0].sec;
                            if (Zone1_PulseCycle == Timecost / 4)
                            {
                                Zone1_PulseCycle = 1;
                                if (Zone1StaticColorIndex < AuraHelper.ColorDataClassList[0].colorCount - 1)
                                {
                                    Zone1StaticColorIndex++;
                                }
                                else
                                {
                                    Zone1StaticColorIndex = 0;
                                }

                                String UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone1.png";
                                HelperAuraZoneImageBrush(UriStr, 0, Zone1StaticColorIndex, false);
                            }
                            else
                            {
                                Zone1_PulseCycle = Zone1_PulseCycle + 1;
                            }
                        }
                    }
                }
                if (AuraHelper.AuraEffectUserDefineList[2].Power == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[2].StaticEffect == 1)
                    {
                        //控制多區靜態循環時間
                        if (AuraHelper.ColorDataClassList[2].sec == 4 || AuraHelper.ColorDataClassList[2].sec == 8)
                        {
                            int Timecost = AuraHelper.ColorDataClassList[2].sec;
                            if (Zone3_PulseCycle == Timecost / 4)
                            {
                                Zone3_PulseCycle = 1;
                                if (Zone3StaticColorIndex < AuraHelper.ColorDataClassList[2].colorCount - 1)
                                {
                                    Zone3StaticColorIndex++;
                                }
                                else
                                {
                                    Zone3StaticColorIndex = 0;
                                }

                                String UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone3.png";
                                HelperAuraZoneImageBrush(UriStr, 2, Zone3StaticColorIndex, false);
                            }
                            else
                            {
                                Zone3_PulseCycle = Zone3_PulseCycle + 1;
                            }
                        }
                    }
                }

                //ZoneConstruct3 Pulse
                if (AuraHelper.AuraEffectUserDefineList[0].PulseEffect == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[0].Power == 1)
                    {
                        int PulseCount = AuraHelper.AuraEffectUserDefineList[0].PulseEffectFast == 1 ? 1 : 2;

                        if (Zone1_PulseCycle == PulseCount)
                        {
                            Zone1_PulseCycle = 1;
                            if (Zone1StaticColorIndex < AuraHelper.ColorDataClassList[0].colorCount - 1)
                            {
                                Zone1StaticColorIndex++;
                            }
                            else
                            {
                                Zone1StaticColorIndex = 0;
                            }

                            String UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone1.png";
                            HelperAuraZoneImageBrush(UriStr, 0, Zone1StaticColorIndex, false);
                            PulseEffectStoryBoard1.Begin();
                        }
                        else
                        {
                            Zone1_PulseCycle = Zone1_PulseCycle + 1;
                        }
                    }
                }
                if (AuraHelper.AuraEffectUserDefineList[2].PulseEffect == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[2].Power == 1)
                    {
                        if (AuraHelper.AuraEffectUserDefineList[0].WaveEffect == 0 || AuraHelper.AuraEffectUserDefineList[0].Power == 0)
                        {
                            int PulseCount = AuraHelper.AuraEffectUserDefineList[2].PulseEffectFast == 1 ? 1 : 2;

                            if (Zone3_PulseCycle == PulseCount)
                            {
                                Zone3_PulseCycle = 1;
                                if (Zone3StaticColorIndex < AuraHelper.ColorDataClassList[2].colorCount - 1)
                                {
                                    Zone3StaticColorIndex++;
                                }
                                else
                                {
                                    Zone3StaticColorIndex = 0;
                                }

                                String UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone3.png";
                                HelperAuraZoneImageBrush(UriStr, 2, Zone3StaticColorIndex, false);
                                PulseEffectStoryBoard3.Begin();
                            }
                            else
                            {
                                Zone3_PulseCycle = Zone3_PulseCycle + 1;
                            }
                        }
                    }
                }
            }

            //波浪撥放
            String UriStr1 = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/zone2_wave/" + WaveSlaveBmpIndex + ".png";
            // Same frame stepping as in WaveMaster: the frame shown is the one before the step,
            // and only the wrap at 1 or 48 adds to the sweep count.
            if (State == "Up")
            {
                if (WaveSlaveBmpIndex < 48)
                {
                    WaveSlaveBmpIndex++;
                }
                else
                {
                    WaveSlaveBmpIndex = 1;
                    WaveSlaveCount++;
                }
            }
            else if (State == "Down")
            {
                if (WaveSlaveBmpIndex > 1)
                {
                    WaveSlaveBmpIndex--;
                }
                else
                {
                    WaveSlaveBmpIndex = 48;
                    WaveSlaveCount++;
                }
            }
            HelperAuraZoneImageBrush(UriStr1, 1, Zone2StaticColorIndex, false);
        }

        /// <summary>
        /// Zone 2 timer handler, the same as the zone 1 handler: a static zone 2 steps on each tick
        /// unless zone 1's wave or a fast pulse on zone 1 or 3 is clocking it. Otherwise a powered
        /// waving zone 2 plays a frame through WaveSlave.
        /// </summary>
        public void G20G31SlaveWave_Elapsed(object sender, EventArgs e)
        {
            Action dispatchedAction = new Action(() =>
            {
                //靜態色覆蓋功能:Static Over Background
                if (AuraHelper.AuraEffectUserDefineList[1].Power == 1 && AuraHelper.AuraEffectUserDefineList[1].StaticEffect == 1)
                {
                    //多區靜態色 && 四區2秒循環 &&
                    if (AuraHelper.AuraEffectUserDefineList[0].Power == 1 && AuraHelper.AuraEffectUserDefineList[0].WaveEffect == 1)
                    {
                        if (AuraHelper.ColorDataClassList[1].sec == 4 || AuraHelper.ColorDataClassList[1].sec == 8)
                        {
                            return;
                        }
                    }

                    if (AuraHelper.AuraEffectUserDefineList[0].Power == 1 && AuraHelper.AuraEffectUserDefineList[0].PulseEffect == 1 && AuraHelper.AuraEffectUserDefineList[0].PulseEffectFast == 1 && AuraHelper.ColorDataClassList[1].sec == 4)
                    {
                        return;
                    }

                    if (AuraHelper.AuraEffectUserDefineList[2].Power == 1 && AuraHelper.AuraEffectUserDefineList[2].PulseEffect == 1 && AuraHelper.AuraEffectUserDefineList[2].PulseEffectFast == 1 && AuraHelper.ColorDataClassList[1].sec == 4)
                    {
                        return;
                    }

                    if (Zone2StaticColorIndex < AuraHelper.ColorDataClassList[1].colorCount - 1)
                    {
                        Zone2StaticColorIndex++;
                    }
                    else
                    {
                        Zone2StaticColorIndex = 0;
                    }

                    String UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone2.png";
                    HelperAuraZoneImageBrush(UriStr, 1, Zone2StaticColorIndex, false);
                }
                else
                {
                    if (AuraHelper.AuraEffectUserDefineList[1].Power == 1 && AuraHelper.AuraEffectUserDefineList[1].WaveEffect == 1 && AuraHelper.AuraEffectUserDefineList[1].WaveEffectUp == 1)
                    {
                        WaveSlave("Up");
                    }
                    else if (AuraHelper.AuraEffectUserDefineList[1].Power == 1 && AuraHelper.AuraEffectUserDefineList[1].WaveEffect == 1 && AuraHelper.AuraEffectUserDefineList[1].WaveEffectDown == 1)
                    {
                        WaveSlave("Down");
                    }
                }
            });
            this.Dispatcher.Invoke(dispatchedAction);
        }

        /// <summary>
        /// Zone 3 timer handler. Zone 3 has no wave sequence here, so the handler only steps a
        /// static colour. It holds back when zone 1 or zone 2 waves with sec 4 or 8, or pulses fast
        /// with sec 4, because those handlers clock zone 3 on their own cycle.
        /// </summary>
        public void G20G31Zone3_Elapsed(object sender, EventArgs e)
        {
            Action dispatchedAction = new Action(() =>
            {
                //靜態色覆蓋功能:Static Over Background
                if (AuraHelper.AuraEffectUserDefineList[2].Power == 1 && AuraHelper.AuraEffectUserDefineList[2].StaticEffect == 1)
                {
                    //多區靜態色 && 四區2秒循環 &&
                    if (AuraHelper.AuraEffectUserDefineList[0].Power == 1 && AuraHelper.AuraEffectUserDefineList[0].WaveEffect == 1)
                    {
                        if (AuraHelper.ColorDataClassList[2].sec == 4 || AuraHelper.ColorDataClassList[2].sec == 8)
                        {
                            return;
                        }
                    }

                    if (AuraHelper.AuraEffectUserDefineList[0].Power == 1 && AuraHelper.AuraEffectUserDefineList[0].PulseEffect == 1 && AuraHelper.AuraEffectUserDefineList[0].PulseEffectFast == 1 && AuraHelper.ColorDataClassList[2].sec == 4)
                    {
                        return;
                    }

                    if (AuraHelper.AuraEffectUserDefineList[1].Power == 1 && AuraHelper.AuraEffectUserDefineList[1].WaveEffect == 1)
                    {
                        if (AuraHelper.ColorDataClassList[2].sec == 4 || AuraHelper.ColorDataClassList[2].sec == 8)
                        {
                            return;
                        }
                    }

                    if (AuraHelper.AuraEffectUserDefineList[1].Power == 1 && AuraHelper.AuraEffectUserDefineList[1].PulseEffect == 1 && AuraHelper.AuraEffectUserDefineList[1].PulseEffectFast == 1 && AuraHelper.ColorDataClassList[2].sec == 4)
                    {
                        return;
                    }

                    if (Zone3StaticColorIndex < AuraHelper.ColorDataClassList[2].colorCount - 1)
                    {
                        Zone3StaticColorIndex++;
                    }
                    else
                    {
                        Zone3StaticColorIndex = 0;
                    }

                    String UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/briveria_aegis_" + AuraHelper.ModelName + "_zone3.png";
                    HelperAuraZoneImageBrush(UriStr, 2, Zone3StaticColorIndex, false);
                }
            });
            this.Dispatcher.Invoke(dispatchedAction);
        }
        #endregion

        //GT51
        #region GT51
        public void GT51_Initial()
        {
            // Zones 1 and 2 take their first stored colour. Zones 3 and 4 always start from pure
            // red passed through ChangeColorBrightness with the zone's brightness level, and turn
            // black when switched off. That result is written back into zoneColor[0], so any later
            // redraw of zones 3 or 4 with colour index 0 uses it.
            String UriStr = "";
            for (int i = 0; i < 2; i++)
            {
                UriStr = "pack://siteoforigin:,,,/AURA/resource/GT51_AURA/briveria_aegis_gt51_zone" + (i + 1).ToString() + ".png";
                HelperAuraZoneImageBrush(UriStr, i, 0, false);
            }

            for (int i = 2; i < 4; i++)
            {
                Color col = new System.Windows.Media.Color();
                col.R = 255;
                col.G = 0;
                col.B = 0;

                int BiOp = AuraHelper.ColorDataClassList[i].BrightnessLevel;
                // Unlike G11, the brightness level is passed to ChangeColorBrightness unchanged
                // rather than mapped to 25, 50 or 75, and level 0 gets no special case.
                col = colorhelper.ChangeColorBrightness(col, BiOp);

                if (AuraHelper.AuraEffectUserDefineList[i].Power == 0)
                {
                    col.R = col.G = col.B = 0;
                }

                UriStr = "pack://siteoforigin:,,,/AURA/resource/GT51_AURA/briveria_aegis_gt51_zone" + (i + 1).ToString() + ".png";
                this.Resources["ModelZone" + (i + 1).ToString()] = new BitmapImage(new Uri(UriStr));
                if (i == 2)
                {
                    AuraZone3.ImageSource = colorhelper.BrushColor(col, (BitmapSource)this.Resources["ModelZone" + (i + 1).ToString()]);
                    //Animation
                    Zone3DropShadow.Color = col;
                    AuraHelper.ColorDataClassList[i].zoneColor[0] = col;
                }
                else if(i == 3)
                {
                    AuraZone4.ImageSource = colorhelper.BrushColor(col, (BitmapSource)this.Resources["ModelZone" + (i + 1).ToString()]);
                    //Animation
                    Zone4DropShadow.Color = col;
                    AuraHelper.ColorDataClassList[i].zoneColor[0] = col;
                }
            }
        }

        /// <summary>
        /// Rebuilds the four GT51 pulse storyboards, each a fade from 1.0 to 0.0 over 8 s (slow) or
        /// 4 s. Zones 1, 2 and 4 get their self-restarting handler only when zone 3 is not waving,
        /// because GT51Zone3Wave restarts them in that case; zone 3 always gets its handler. Only
        /// PulseEffect starts a storyboard here; strobe is not checked for this model.
        /// </summary>
        public void GT51_PulseEffect()
        {
            PulseEffectStoryBoard1 = this.FindResource("WPFPulseEffectStoryBoard1") as Storyboard;
            PulseEffectStoryBoard2 = this.FindResource("WPFPulseEffectStoryBoard2") as Storyboard;
            PulseEffectStoryBoard3 = this.FindResource("WPFPulseEffectStoryBoard3") as Storyboard;
            PulseEffectStoryBoard4 = this.FindResource("WPFPulseEffectStoryBoard4") as Storyboard;

            PulseEffectStoryBoard1.Completed -= new EventHandler(GT51_Zone1NextPulseColor);
            PulseEffectStoryBoard1.Stop();
            PulseEffectStoryBoard1.Children.Clear();
            PulseEffectStoryBoard2.Completed -= new EventHandler(GT51_Zone2NextPulseColor);
            PulseEffectStoryBoard2.Stop();
            PulseEffectStoryBoard2.Children.Clear();
            PulseEffectStoryBoard3.Completed -= new EventHandler(GT51_Zone3NextPulseColor);
            PulseEffectStoryBoard3.Stop();
            PulseEffectStoryBoard3.Children.Clear();
            PulseEffectStoryBoard4.Completed -= new EventHandler(GT51_Zone4NextPulseColor);
            PulseEffectStoryBoard4.Stop();
            PulseEffectStoryBoard4.Children.Clear();

            for (int i = 0; i < 4; i++)
            {
                Duration duration1;
                if (AuraHelper.AuraEffectUserDefineList[i].PulseEffectSlow == 1)
                {
                    duration1 = new Duration(TimeSpan.FromSeconds(8.0));
                }
                else
                {
                    duration1 = new Duration(TimeSpan.FromSeconds(4.0));
                }

                DoubleAnimation myAnimation1 = this.FindResource("WPFAnimationZone" + (i + 1).ToString()) as DoubleAnimation;
                myAnimation1.From = 1.0;
                myAnimation1.To = 0.0;
                myAnimation1.Duration = duration1;
                if (i == 0)
                {
                    PulseEffectStoryBoard1.Children.Add(myAnimation1);
                    if (AuraHelper.AuraEffectUserDefineList[2].WaveEffect == 0)
                    {
                        PulseEffectStoryBoard1.Completed += new EventHandler(GT51_Zone1NextPulseColor);
                    }
                    PulseEffectStoryBoard1.RepeatBehavior = new RepeatBehavior(1);
                }
                else if (i == 1)
                {
                    PulseEffectStoryBoard2.Children.Add(myAnimation1);
                    if (AuraHelper.AuraEffectUserDefineList[2].WaveEffect == 0)
                    {
                        PulseEffectStoryBoard2.Completed += new EventHandler(GT51_Zone2NextPulseColor);
                    }
                    PulseEffectStoryBoard2.RepeatBehavior = new RepeatBehavior(1);
                }
                else if (i == 2)
                {
                    PulseEffectStoryBoard3.Children.Add(myAnimation1);
                    PulseEffectStoryBoard3.Completed += new EventHandler(GT51_Zone3NextPulseColor);
                    PulseEffectStoryBoard3.RepeatBehavior = new RepeatBehavior(1);
                }
                else if (i == 3)
                {
                    PulseEffectStoryBoard4.Children.Add(myAnimation1);
                    if (AuraHelper.AuraEffectUserDefineList[2].WaveEffect == 0)
                    {
                        PulseEffectStoryBoard4.Completed += new EventHandler(GT51_Zone4NextPulseColor);
                    }
                    PulseEffectStoryBoard4.RepeatBehavior = new RepeatBehavior(1);
                }
            }

            if (AuraHelper.AuraEffectUserDefineList[0].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[0].PulseEffect == 1)
                {
                    PulseEffectStoryBoard1.Begin();
                }

            }
            if (AuraHelper.AuraEffectUserDefineList[1].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[1].PulseEffect == 1)
                {
                    PulseEffectStoryBoard2.Begin();
                }

            }
            if (AuraHelper.AuraEffectUserDefineList[2].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[2].PulseEffect == 1)
                {
                    PulseEffectStoryBoard3.Begin();
                }
            }
            if (AuraHelper.AuraEffectUserDefineList[3].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[3].PulseEffect == 1)
                {
                    PulseEffectStoryBoard4.Begin();
                }
            }
        }

        /// <summary>
        /// Steps zone 1's colour, redraws it and restarts the fade. With a 4 s pulse it also steps
        /// a static zone 2 with sec 4 on every pulse.
        /// </summary>
        private void GT51_Zone1NextPulseColor(object sender, EventArgs e)
        {
            string UriStr = "";
            if (Zone1StaticColorIndex < AuraHelper.ColorDataClassList[0].colorCount - 1)
            {
                Zone1StaticColorIndex++;
            }
            else
            {
                Zone1StaticColorIndex = 0;
            }

            UriStr = "pack://siteoforigin:,,,/AURA/resource/GT51_AURA/briveria_aegis_gt51_zone1.png";
            HelperAuraZoneImageBrush(UriStr, 0, Zone1StaticColorIndex, false);
            PulseEffectStoryBoard1.Begin();

            if (AuraHelper.AuraEffectUserDefineList[0].PulseEffectSlow == 1)
            {
                return;
            }

            //ZoneConstruct3
            if (AuraHelper.AuraEffectUserDefineList[1].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[1].StaticEffect == 1)
                {
                    if (AuraHelper.ColorDataClassList[1].sec == 4)
                    {
                        int Timecost = AuraHelper.ColorDataClassList[1].sec;
                        if (Zone2_PulseCycle == Timecost / 4)
                        {
                            Zone2_PulseCycle = 1;
                            if (Zone2StaticColorIndex < AuraHelper.ColorDataClassList[1].colorCount - 1)
                            {
                                Zone2StaticColorIndex++;
                            }
                            else
                            {
                                Zone2StaticColorIndex = 0;
                            }

                            UriStr = "pack://siteoforigin:,,,/AURA/resource/GT51_AURA/briveria_aegis_gt51_zone2.png";
                            HelperAuraZoneImageBrush(UriStr, 1, Zone2StaticColorIndex, false);
                        }
                        else
                        {
                            Zone2_PulseCycle = Zone2_PulseCycle + 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zone 2 version: steps zone 2 and, unless the pulse is slow, clocks a static zone 1 with
        /// sec 4.
        /// </summary>
        private void GT51_Zone2NextPulseColor(object sender, EventArgs e)
        {
            string UriStr = "";
            if (Zone2StaticColorIndex < AuraHelper.ColorDataClassList[1].colorCount - 1)
            {
                Zone2StaticColorIndex++;
            }
            else
            {
                Zone2StaticColorIndex = 0;
            }

            UriStr = "pack://siteoforigin:,,,/AURA/resource/GT51_AURA/briveria_aegis_gt51_zone2.png";
            HelperAuraZoneImageBrush(UriStr, 1, Zone2StaticColorIndex, false);
            PulseEffectStoryBoard2.Begin();

            if (AuraHelper.AuraEffectUserDefineList[1].PulseEffectSlow == 1)
            {
                return;
            }


            //ZoneConstruct3
            if (AuraHelper.AuraEffectUserDefineList[0].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[0].StaticEffect == 1)
                {
                    if (AuraHelper.ColorDataClassList[0].sec == 4)
                    {
                        int Timecost = AuraHelper.ColorDataClassList[0].sec;
                        if (Zone1_PulseCycle == Timecost / 4)
                        {
                            Zone1_PulseCycle = 1;
                            if (Zone1StaticColorIndex < AuraHelper.ColorDataClassList[0].colorCount - 1)
                            {
                                Zone1StaticColorIndex++;
                            }
                            else
                            {
                                Zone1StaticColorIndex = 0;
                            }

                            UriStr = "pack://siteoforigin:,,,/AURA/resource/GT51_AURA/briveria_aegis_gt51_zone1.png";
                            HelperAuraZoneImageBrush(UriStr, 0, Zone1StaticColorIndex, false);
                        }
                        else
                        {
                            Zone1_PulseCycle = Zone1_PulseCycle + 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zone 3's colour is fixed by GT51_Initial, so this handler only restarts the fade. With a
        /// 4 s pulse it clocks the static colours of zones 1 and 2 with sec 4, but only when both
        /// of them are static.
        /// </summary>
        private void GT51_Zone3NextPulseColor(object sender, EventArgs e)        
        {
            string UriStr = "";

            PulseEffectStoryBoard3.Begin();

            if (AuraHelper.AuraEffectUserDefineList[2].PulseEffectSlow == 1)
            {
                return;
            }
            //ZoneConstruct3
            if (AuraHelper.AuraEffectUserDefineList[0].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[0].StaticEffect == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[1].StaticEffect == 1)
                    {
                        if (AuraHelper.ColorDataClassList[0].sec == 4)
                        {
                            int Timecost = AuraHelper.ColorDataClassList[0].sec;
                            if (Zone1_PulseCycle == Timecost / 4)
                            {
                                Zone1_PulseCycle = 1;
                                if (Zone1StaticColorIndex < AuraHelper.ColorDataClassList[0].colorCount - 1)
                                {
                                    Zone1StaticColorIndex++;
                                }
                                else
                                {
                                    Zone1StaticColorIndex = 0;
                                }

                                UriStr = "pack://siteoforigin:,,,/AURA/resource/GT51_AURA/briveria_aegis_gt51_zone1.png";
                                HelperAuraZoneImageBrush(UriStr, 0, Zone1StaticColorIndex, false);
                            }
                            else
                            {
                                Zone1_PulseCycle = Zone1_PulseCycle + 1;
                            }
                        }
                    }
                }
            }

            if (AuraHelper.AuraEffectUserDefineList[1].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[1].StaticEffect == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[0].StaticEffect == 1)
                    {

                        if (AuraHelper.ColorDataClassList[1].sec == 4)
                        {
                            int Timecost = AuraHelper.ColorDataClassList[1].sec;
                            if (Zone2_PulseCycle == Timecost / 4)
                            {
                                Zone2_PulseCycle = 1;
                                if (Zone2StaticColorIndex < AuraHelper.ColorDataClassList[1].colorCount - 1)
                                {
                                    Zone2StaticColorIndex++;
                                }
                                else
                                {
                                    Zone2StaticColorIndex = 0;
                                }

                                UriStr = "pack://siteoforigin:,,,/AURA/resource/GT51_AURA/briveria_aegis_gt51_zone2.png";
                                HelperAuraZoneImageBrush(UriStr, 1, Zone2StaticColorIndex, false);
                            }
                            else
                            {
                                Zone2_PulseCycle = Zone2_PulseCycle + 1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zone 4 version: like zone 3 it steps no colour of its own, and it clocks zones 1 and 2
        /// only when zones 1, 2 and 3 are all static.
        /// </summary>
        private void GT51_Zone4NextPulseColor(object sender, EventArgs e)
        {
            string UriStr = "";

            PulseEffectStoryBoard4.Begin();

            if (AuraHelper.AuraEffectUserDefineList[3].PulseEffectSlow == 1)
            {
                return;
            }
            //ZoneConstruct3
            if (AuraHelper.AuraEffectUserDefineList[0].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[0].StaticEffect == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[1].StaticEffect == 1 && AuraHelper.AuraEffectUserDefineList[2].StaticEffect == 1)
                    {
                        if (AuraHelper.ColorDataClassList[0].sec == 4)
                        {
                            int Timecost = AuraHelper.ColorDataClassList[0].sec;
                            if (Zone1_PulseCycle == Timecost / 4)
                            {
                                Zone1_PulseCycle = 1;
                                if (Zone1StaticColorIndex < AuraHelper.ColorDataClassList[0].colorCount - 1)
                                {
                                    Zone1StaticColorIndex++;
                                }
                                else
                                {
                                    Zone1StaticColorIndex = 0;
                                }

                                UriStr = "pack://siteoforigin:,,,/AURA/resource/GT51_AURA/briveria_aegis_gt51_zone1.png";
                                HelperAuraZoneImageBrush(UriStr, 0, Zone1StaticColorIndex, false);
                            }
                            else
                            {
                                Zone1_PulseCycle = Zone1_PulseCycle + 1;
                            }
                        }
                    }
                }
            }

            if (AuraHelper.AuraEffectUserDefineList[1].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[1].StaticEffect == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[0].StaticEffect == 1 && AuraHelper.AuraEffectUserDefineList[2].StaticEffect == 1)
                    {

                        if (AuraHelper.ColorDataClassList[1].sec == 4)
                        {
                            int Timecost = AuraHelper.ColorDataClassList[1].sec;
                            if (Zone2_PulseCycle == Timecost / 4)
                            {
                                Zone2_PulseCycle = 1;
                                if (Zone2StaticColorIndex < AuraHelper.ColorDataClassList[1].colorCount - 1)
                                {
                                    Zone2StaticColorIndex++;
                                }
                                else
                                {
                                    Zone2StaticColorIndex = 0;
                                }

                                UriStr = "pack://siteoforigin:,,,/AURA/resource/GT51_AURA/briveria_aegis_gt51_zone2.png";
                                HelperAuraZoneImageBrush(UriStr, 1, Zone2StaticColorIndex, false);
                            }
                            else
                            {
                                Zone2_PulseCycle = Zone2_PulseCycle + 1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts three timers. Zones 1 and 2 tick every sec seconds when static and otherwise at
        /// the default 100 ms, where their handlers do nothing because they check StaticEffect.
        /// Zone 3's timer drives the wave at 41.666 or 20.833 ms, or ticks each second when static.
        /// Zone 4 has no timer; its colour steps come from GT51Zone3Wave.
        /// </summary>
        private void GT51_TimerEffect()
        {
            Timer_Zone1_wave = new Timer();
            Timer_Zone2_wave = new Timer();
            Timer_Zone3_wave = new Timer();

            if (AuraHelper.AuraEffectUserDefineList[0].StaticEffect == 1)
            {
                Timer_Zone1_wave.Interval = AuraHelper.ColorDataClassList[0].sec * 1000;
            }
            Timer_Zone1_wave.Elapsed += new ElapsedEventHandler(GT51Zone1_Elapsed);
            Timer_Zone1_wave.Start();
            
            if (AuraHelper.AuraEffectUserDefineList[1].StaticEffect == 1)
            {
                Timer_Zone2_wave.Interval = AuraHelper.ColorDataClassList[1].sec * 1000;
            }
            Timer_Zone2_wave.Elapsed += new ElapsedEventHandler(GT51Zone2_Elapsed);
            Timer_Zone2_wave.Start();
            
            if (AuraHelper.AuraEffectUserDefineList[2].StaticEffect == 1)
            {
                // A static zone 3 gets a fixed 1 s tick, but GT51Wave_Elapsed draws only wave
                // states, so zone 3 then keeps the colour from GT51_Initial.
                Timer_Zone3_wave.Interval = 1 * 1000;
            }
            else if (AuraHelper.AuraEffectUserDefineList[2].WaveEffect == 1 && AuraHelper.AuraEffectUserDefineList[2].WaveEffectSlow == 1)
            {
                Timer_Zone3_wave.Interval = 41.666;
            }
            else if (AuraHelper.AuraEffectUserDefineList[2].WaveEffect == 1 && AuraHelper.AuraEffectUserDefineList[2].WaveEffectFast == 1)
            {
                Timer_Zone3_wave.Interval = 20.833;
            }
            Timer_Zone3_wave.Elapsed += new ElapsedEventHandler(GT51Wave_Elapsed);
            Timer_Zone3_wave.Start();
            
        }

        /// <summary>
        /// Static step for zone 1, held back when zone 3 waves with sec 4 or 8, or when zone 2 or
        /// zone 4 pulses fast with sec 4; GT51Zone3Wave and those pulse handlers are the ones that
        /// check zone 1's sec and step it.
        /// </summary>
        public void GT51Zone1_Elapsed(object sender, EventArgs e)
        {
            Action dispatchedAction = new Action(() =>
            {
                //靜態色覆蓋功能:Static Over Background
                if (AuraHelper.AuraEffectUserDefineList[0].Power == 1 && AuraHelper.AuraEffectUserDefineList[0].StaticEffect == 1)
                {
                    //多區靜態色 && 四區2秒循環 &&
                    if (AuraHelper.AuraEffectUserDefineList[2].Power == 1 && AuraHelper.AuraEffectUserDefineList[2].WaveEffect == 1)
                    {
                        if (AuraHelper.ColorDataClassList[0].sec == 4 || AuraHelper.ColorDataClassList[0].sec == 8)
                        {
                            return;
                        }
                    }

                    if (AuraHelper.AuraEffectUserDefineList[1].Power == 1 && AuraHelper.AuraEffectUserDefineList[1].PulseEffect == 1 && AuraHelper.AuraEffectUserDefineList[1].PulseEffectFast == 1 && AuraHelper.ColorDataClassList[0].sec == 4)
                    {
                        return;
                    }

                    if (AuraHelper.AuraEffectUserDefineList[3].Power == 1 && AuraHelper.AuraEffectUserDefineList[3].PulseEffect == 1 && AuraHelper.AuraEffectUserDefineList[3].PulseEffectFast == 1 && AuraHelper.ColorDataClassList[0].sec == 4)
                    {
                        return;
                    }

                    if (Zone1StaticColorIndex < AuraHelper.ColorDataClassList[0].colorCount - 1)
                    {
                        Zone1StaticColorIndex++;
                    }
                    else
                    {
                        Zone1StaticColorIndex = 0;
                    }
                    String UriStr = "pack://siteoforigin:,,,/AURA/resource/GT51_AURA/briveria_aegis_gt51_zone1.png";
                    HelperAuraZoneImageBrush(UriStr, 0, Zone1StaticColorIndex, false);
                }
            });
            this.Dispatcher.Invoke(dispatchedAction);
        }

        /// <summary>
        /// Zone 2 version of the handler above, deferring to zone 3's wave and to fast pulses on
        /// zones 1 and 4.
        /// </summary>
        public void GT51Zone2_Elapsed(object sender, EventArgs e)
        {
            Action dispatchedAction = new Action(() =>
            {
                //靜態色覆蓋功能:Static Over Background
                if (AuraHelper.AuraEffectUserDefineList[1].Power == 1 && AuraHelper.AuraEffectUserDefineList[1].StaticEffect == 1)
                {
                    //多區靜態色 && 四區2秒循環 &&
                    if (AuraHelper.AuraEffectUserDefineList[2].Power == 1 && AuraHelper.AuraEffectUserDefineList[2].WaveEffect == 1)
                    {
                        if (AuraHelper.ColorDataClassList[1].sec == 4 || AuraHelper.ColorDataClassList[1].sec == 8)
                        {
                            return;
                        }
                    }

                    if (AuraHelper.AuraEffectUserDefineList[0].Power == 1 && AuraHelper.AuraEffectUserDefineList[0].PulseEffect == 1 && AuraHelper.AuraEffectUserDefineList[0].PulseEffectFast == 1 && AuraHelper.ColorDataClassList[1].sec == 4)
                    {
                        return;
                    }
                    if (AuraHelper.AuraEffectUserDefineList[3].Power == 1 && AuraHelper.AuraEffectUserDefineList[3].PulseEffect == 1 && AuraHelper.AuraEffectUserDefineList[3].PulseEffectFast == 1 && AuraHelper.ColorDataClassList[1].sec == 4)
                    {
                        return;
                    }

                    if (Zone2StaticColorIndex < AuraHelper.ColorDataClassList[1].colorCount - 1)
                    {
                        Zone2StaticColorIndex++;
                    }
                    else
                    {
                        Zone2StaticColorIndex = 0;
                    }

                    String UriStr = "pack://siteoforigin:,,,/AURA/resource/GT51_AURA/briveria_aegis_gt51_zone2.png";
                    HelperAuraZoneImageBrush(UriStr, 1, Zone2StaticColorIndex, false);
                }
            });
            this.Dispatcher.Invoke(dispatchedAction);
        }

        /// <summary>
        /// Zone 3 wave tick: takes the first direction flag set, in the order Up, Down, TwoUp,
        /// TwoDown, and passes the matching state string to GT51Zone3Wave. With Power 0 or no wave
        /// flag the tick does nothing.
        /// </summary>
        public void GT51Wave_Elapsed(object sender, EventArgs e)
        {
            Action dispatchedAction = new Action(() =>
            {
                if (AuraHelper.AuraEffectUserDefineList[2].Power == 1 && AuraHelper.AuraEffectUserDefineList[2].WaveEffect == 1 && AuraHelper.AuraEffectUserDefineList[2].WaveEffectUp == 1)
                {
                    GT51Zone3Wave("Up");
                }
                else if (AuraHelper.AuraEffectUserDefineList[2].Power == 1 && AuraHelper.AuraEffectUserDefineList[2].WaveEffect == 1 && AuraHelper.AuraEffectUserDefineList[2].WaveEffectDown == 1)
                {
                    GT51Zone3Wave("Down");
                }
                else if (AuraHelper.AuraEffectUserDefineList[2].Power == 1 && AuraHelper.AuraEffectUserDefineList[2].WaveEffect == 1 && AuraHelper.AuraEffectUserDefineList[2].WaveEffectTwoUp == 1)
                {
                    GT51Zone3Wave("TwoUp");
                }
                else if (AuraHelper.AuraEffectUserDefineList[2].Power == 1 && AuraHelper.AuraEffectUserDefineList[2].WaveEffect == 1 && AuraHelper.AuraEffectUserDefineList[2].WaveEffectTwoDown == 1)
                {
                    GT51Zone3Wave("TwoDown");
                }
            });
            this.Dispatcher.Invoke(dispatchedAction);
        }

        /// <summary>
        /// GT51 version of WaveMaster for zone 3. It shares WaveMasterCount and WaveMasterBmpIndex
        /// with the G20/G31 zone 1 wave; one control runs one model, so the two never run side by
        /// side. After 2 or 4 sweeps it steps zone 3 and clocks zones 1, 2 and 4: static ones by
        /// sec / 4, pulsing ones by PulseCount, restarting their storyboards.
        /// </summary>
        private void GT51Zone3Wave(string State)
        {
            int CountTimes = AuraHelper.AuraEffectUserDefineList[2].WaveEffectFast == 1 ? 4 : 2;
            if (WaveMasterCount == CountTimes)
            {
                //Zone3主打色重設
                if (Zone3StaticColorIndex < AuraHelper.ColorDataClassList[2].colorCount - 1)
                {
                    Zone3StaticColorIndex++;
                }
                else
                {
                    Zone3StaticColorIndex = 0;
                }
                WaveMasterCount = 0;

                //ZoneConstruct3
                if (AuraHelper.AuraEffectUserDefineList[0].Power == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[0].StaticEffect == 1)
                    {
                        //控制多區靜態循環時間
                        if (AuraHelper.ColorDataClassList[0].sec == 4 || AuraHelper.ColorDataClassList[0].sec == 8)
                        {
                            int Timecost = AuraHelper.ColorDataClassList[0].sec;
                            if (Zone1_PulseCycle == Timecost / 4)
                            {
                                Zone1_PulseCycle = 1;
                                if (Zone1StaticColorIndex < AuraHelper.ColorDataClassList[0].colorCount - 1)
                                {
                                    Zone1StaticColorIndex++;
                                }
                                else
                                {
                                    Zone1StaticColorIndex = 0;
                                }

                                String UriStr1 = "pack://siteoforigin:,,,/AURA/resource/GT51_AURA/briveria_aegis_gt51_zone1.png";
                                HelperAuraZoneImageBrush(UriStr1, 0, Zone1StaticColorIndex, false);
                            }
                            else
                            {
                                Zone1_PulseCycle = Zone1_PulseCycle + 1;
                            }
                        }
                    }
                }
                if (AuraHelper.AuraEffectUserDefineList[1].Power == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[1].StaticEffect == 1)
                    {
                        //控制多區靜態循環時間
                        if (AuraHelper.ColorDataClassList[1].sec == 4 || AuraHelper.ColorDataClassList[1].sec == 8)
                        {
                            int Timecost = AuraHelper.ColorDataClassList[1].sec;
                            if (Zone2_PulseCycle == Timecost / 4)
                            {
                                Zone2_PulseCycle = 1;
                                if (Zone2StaticColorIndex < AuraHelper.ColorDataClassList[1].colorCount - 1)
                                {
                                    Zone2StaticColorIndex++;
                                }
                                else
                                {
                                    Zone2StaticColorIndex = 0;
                                }

                                String UriStr1 = "pack://siteoforigin:,,,/AURA/resource/GT51_AURA/briveria_aegis_gt51_zone2.png";
                                HelperAuraZoneImageBrush(UriStr1, 1, Zone2StaticColorIndex, false);
                            }
                            else
                            {
                                Zone2_PulseCycle = Zone2_PulseCycle + 1;
                            }
                        }
                    }
                }
                if (AuraHelper.AuraEffectUserDefineList[3].Power == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[3].StaticEffect == 1)
                    {
                        //控制多區靜態循環時間
                        if (AuraHelper.ColorDataClassList[3].sec == 4 || AuraHelper.ColorDataClassList[3].sec == 8)
                        {
                            int Timecost = AuraHelper.ColorDataClassList[3].sec;
                            if (Zone4_PulseCycle == Timecost / 4)
                            {
                                Zone4_PulseCycle = 1;
                                if (Zone4StaticColorIndex < AuraHelper.ColorDataClassList[3].colorCount - 1)
                                {
                                    Zone4StaticColorIndex++;
                                }
                                else
                                {
                                    Zone4StaticColorIndex = 0;
                                }

                                String UriStr1 = "pack://siteoforigin:,,,/AURA/resource/GT51_AURA/briveria_aegis_gt51_zone4.png";
                                HelperAuraZoneImageBrush(UriStr1, 3, Zone4StaticColorIndex, false);
                            }
                            else
                            {
                                Zone4_PulseCycle = Zone4_PulseCycle + 1;
                            }
                        }
                    }
                }
                if (AuraHelper.AuraEffectUserDefineList[0].PulseEffect == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[0].Power == 1)
                    {
                        int PulseCount = AuraHelper.AuraEffectUserDefineList[0].PulseEffectFast == 1 ? 1 : 2;
                        if (Zone1_PulseCycle == PulseCount)
                        {
                            Zone1_PulseCycle = 1;
                            if (Zone1StaticColorIndex < AuraHelper.ColorDataClassList[0].colorCount - 1)
                            {
                                Zone1StaticColorIndex++;
                            }
                            else
                            {
                                Zone1StaticColorIndex = 0;
                            }

                            String UriStr1 = "pack://siteoforigin:,,,/AURA/resource/GT51_AURA/briveria_aegis_gt51_zone1.png";
                            HelperAuraZoneImageBrush(UriStr1, 0, Zone1StaticColorIndex, false);
                            PulseEffectStoryBoard1.Begin();
                        }
                        else
                        {
                            Zone1_PulseCycle = Zone1_PulseCycle + 1;
                        }
                    }
                }
                if (AuraHelper.AuraEffectUserDefineList[1].PulseEffect == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[1].Power == 1)
                    {
                        int PulseCount = AuraHelper.AuraEffectUserDefineList[1].PulseEffectFast == 1 ? 1 : 2;
                        if (Zone2_PulseCycle == PulseCount)
                        {
                            Zone2_PulseCycle = 1;
                            if (Zone2StaticColorIndex < AuraHelper.ColorDataClassList[1].colorCount - 1)
                            {
                                Zone2StaticColorIndex++;
                            }
                            else
                            {
                                Zone2StaticColorIndex = 0;
                            }

                            String UriStr1 = "pack://siteoforigin:,,,/AURA/resource/GT51_AURA/briveria_aegis_gt51_zone2.png";
                            HelperAuraZoneImageBrush(UriStr1, 1, Zone2StaticColorIndex, false);
                            PulseEffectStoryBoard2.Begin();
                        }
                        else
                        {
                            Zone2_PulseCycle = Zone2_PulseCycle + 1;
                        }
                    }
                }
                if (AuraHelper.AuraEffectUserDefineList[3].PulseEffect == 1)
                {
                    if (AuraHelper.AuraEffectUserDefineList[3].Power == 1)
                    {
                        int PulseCount = AuraHelper.AuraEffectUserDefineList[3].PulseEffectFast == 1 ? 1 : 2;
                        if (Zone4_PulseCycle == PulseCount)
                        {
                            Zone4_PulseCycle = 1;
                            if (Zone4StaticColorIndex < AuraHelper.ColorDataClassList[3].colorCount - 1)
                            {
                                Zone4StaticColorIndex++;
                            }
                            else
                            {
                                Zone4StaticColorIndex = 0;
                            }

                            String UriStr1 = "pack://siteoforigin:,,,/AURA/resource/GT51_AURA/briveria_aegis_gt51_zone4.png";
                            HelperAuraZoneImageBrush(UriStr1, 3, Zone4StaticColorIndex, false);
                            PulseEffectStoryBoard4.Begin();
                        }
                        else
                        {
                            Zone4_PulseCycle = Zone4_PulseCycle + 1;
                        }
                    }
                }
            }

            //波浪撥放
            String UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/zone3_wave/" + WaveMasterBmpIndex + ".png";
            // TwoUp and TwoDown read the same numbered frames from zone3_wave_double; their frame
            // stepping is shared with Up and Down below.
            if (State == "TwoUp" || State == "TwoDown")
            {
                UriStr = "pack://siteoforigin:,,,/AURA/resource/" + AuraHelper.ModelName + "_AURA/zone3_wave_double/" + WaveMasterBmpIndex + ".png";
            }


            if (State == "Up" || State == "TwoUp")
            {
                if (WaveMasterBmpIndex < 48)
                {
                    WaveMasterBmpIndex++;
                }
                else
                {
                    WaveMasterBmpIndex = 1;
                    WaveMasterCount++;
                }
            }
            else if (State == "Down" || State == "TwoDown")
            {
                if (WaveMasterBmpIndex > 1)
                {
                    WaveMasterBmpIndex--;
                }
                else
                {
                    WaveMasterBmpIndex = 48;
                    WaveMasterCount++;
                }
            }
            HelperAuraZoneImageBrush(UriStr, 2, Zone3StaticColorIndex, false);
        }
        #endregion

        //GD30
        #region GD30
        public void GD30_Initial()
        {
            // Single-zone model: draws zone 1 in its first colour and hides the other zone
            // borders.
            String UriStr = "";
            UriStr = "pack://siteoforigin:,,,/AURA/resource/GD30_AURA/briveria_aegis_gd30_zone1.png";
            HelperAuraZoneImageBrush(UriStr, 0, 0, false);
            Zone2Border.Visibility = Visibility.Collapsed;
            Zone3Border.Visibility = Visibility.Collapsed;
            Zone4Border.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// The same self-restarting fade as the other models for the only zone: 8 s when slow,
        /// otherwise 4 s. It starts only when zone 1 is on and set to pulse.
        /// </summary>
        public void GD30_PulseEffect()
        {
            PulseEffectStoryBoard1 = this.FindResource("WPFPulseEffectStoryBoard1") as Storyboard;
            PulseEffectStoryBoard1.Completed -= new EventHandler(GD30_Zone1NextPulseColor);
            PulseEffectStoryBoard1.Stop();
            PulseEffectStoryBoard1.Children.Clear();

            Duration duration1;
            if (AuraHelper.AuraEffectUserDefineList[0].PulseEffectSlow == 1)
            {
                duration1 = new Duration(TimeSpan.FromSeconds(8.0));
            }
            else
            {
                duration1 = new Duration(TimeSpan.FromSeconds(4.0));
            }

            DoubleAnimation myAnimation1 = this.FindResource("WPFAnimationZone1") as DoubleAnimation;
            myAnimation1.From = 1.0;
            myAnimation1.To = 0.0;
            myAnimation1.Duration = duration1;
            PulseEffectStoryBoard1.Children.Add(myAnimation1);
            PulseEffectStoryBoard1.Completed += new EventHandler(GD30_Zone1NextPulseColor);
            PulseEffectStoryBoard1.RepeatBehavior = new RepeatBehavior(1);

            if (AuraHelper.AuraEffectUserDefineList[0].Power == 1)
            {
                if (AuraHelper.AuraEffectUserDefineList[0].PulseEffect == 1)
                {
                    PulseEffectStoryBoard1.Begin();
                }

            }
        }

        /// <summary>
        /// Steps zone 1's colour, redraws it and restarts the fade; with no other zones there is
        /// nothing else to clock.
        /// </summary>
        private void GD30_Zone1NextPulseColor(object sender, EventArgs e)
        {
            string UriStr = "";
            if (Zone1StaticColorIndex < AuraHelper.ColorDataClassList[0].colorCount - 1)
            {
                Zone1StaticColorIndex++;
            }
            else
            {
                Zone1StaticColorIndex = 0;
            }

            UriStr = "pack://siteoforigin:,,,/AURA/resource/GD30_AURA/briveria_aegis_gd30_zone1.png";
            HelperAuraZoneImageBrush(UriStr, 0, Zone1StaticColorIndex, false);
            PulseEffectStoryBoard1.Begin();
        }

        /// <summary>
        /// One timer. The sec-based interval is set only for static; otherwise it ticks at the
        /// default 100 ms and GD30Zone1_Elapsed ignores those ticks.
        /// </summary>
        private void GD30_TimerEffect()
        {
            Timer_Zone1_wave = new Timer();
            if (AuraHelper.AuraEffectUserDefineList[0].StaticEffect == 1)
            {
                Timer_Zone1_wave.Interval = AuraHelper.ColorDataClassList[0].sec * 1000;
            }
            Timer_Zone1_wave.Elapsed += new ElapsedEventHandler(GD30Zone1_Elapsed);
            Timer_Zone1_wave.Start();
        }

        /// <summary>
        /// Steps the static colour once per tick, i.e. every sec seconds; there are no other zones
        /// to defer to.
        /// </summary>
        public void GD30Zone1_Elapsed(object sender, EventArgs e)
        {
            Action dispatchedAction = new Action(() =>
            {
                //靜態色覆蓋功能:Static Over Background
                if (AuraHelper.AuraEffectUserDefineList[0].Power == 1 && AuraHelper.AuraEffectUserDefineList[0].StaticEffect == 1)
                {
                    if (Zone1StaticColorIndex < AuraHelper.ColorDataClassList[0].colorCount - 1)
                    {
                        Zone1StaticColorIndex++;
                    }
                    else
                    {
                        Zone1StaticColorIndex = 0;
                    }
                    String UriStr = "pack://siteoforigin:,,,/AURA/resource/GD30_AURA/briveria_aegis_gd30_zone1.png";
                    HelperAuraZoneImageBrush(UriStr, 0, Zone1StaticColorIndex, false);
                }
            });
            this.Dispatcher.Invoke(dispatchedAction);
        }
        #endregion

        /// <summary>
        /// 停止動畫計時器 
        /// </summary>
        public void TimerStop()
        {
            // Stops each timer that exists and removes each pulse storyboard. The timers are
            // stopped, not disposed, and keep their handlers attached. A tick already running on a
            // pool thread can still finish after Stop returns.
            if (Timer_Zone1_wave != null)
            {
                Timer_Zone1_wave.Stop();
            }

            if (Timer_Zone2_wave != null)
            {
                Timer_Zone2_wave.Stop();
            }

            if (Timer_Zone3_wave != null)
            {
                Timer_Zone3_wave.Stop();
            }

            if (Timer_Zone4_wave != null)
            {
                Timer_Zone4_wave.Stop();
            }
            if (PulseEffectStoryBoard1 != null)
            {
                // Remove drops the clocks that Begin created, which ends the fade and releases the
                // animated value instead of holding it.
                PulseEffectStoryBoard1.Remove();
            }
            if (PulseEffectStoryBoard2 != null)
            {
                PulseEffectStoryBoard2.Remove();
            }
            if (PulseEffectStoryBoard3 != null)
            {
                PulseEffectStoryBoard3.Remove();
            }
            if (PulseEffectStoryBoard4 != null)
            {
                PulseEffectStoryBoard4.Remove();
            }
        }

        /// <summary>
        /// Empties the four zone brushes so that zones the next set-up does not draw show nothing
        /// rather than an older image.
        /// </summary>
        public void cleanAllPicture()
        {
            AuraZone1.ImageSource = null;
            AuraZone2.ImageSource = null;
            AuraZone3.ImageSource = null;
            AuraZone4.ImageSource = null;
        }

        /// <summary>
        /// Applies the current settings again. TimerStop runs first, so stopped timers add no
        /// further ticks while the shared counters are reset. Then the same model set-up runs as in
        /// the constructor. The sweep counts go to 0 rather than their initial 1, so after a reset
        /// a slow wave changes colour after two full sweeps.
        /// </summary>
        public void ResetAuraEffect()
        {
            TimerStop();
            WaveMasterCount = 0;
            WaveSlaveCount = 0;
            Zone1_PulseCycle = 1;
            Zone3_PulseCycle = 1;
            Zone2_PulseCycle = 1;
            Zone1StaticColorIndex = 0;
            Zone2StaticColorIndex = 0;
            Zone3StaticColorIndex = 0;

            if (AuraHelper.ModelName == "G11")
            {
                // G11 only recolours. Its looping storyboard from the constructor is reused;
                // TimerStop has removed it, and G11_Effect begins it again when zone 1 pulses.
                G11_Effect();
            }
            else if (AuraHelper.ModelName == "G20" || AuraHelper.ModelName == "G31")
            {
                // The start frame follows the wave direction, 1 for up and 48 for down, so each
                // new run begins at the start of a sweep.
                WaveMasterBmpIndex = AuraHelper.AuraEffectUserDefineList[0].WaveEffectUp == 1 ? 1 : 48;
                WaveSlaveBmpIndex = AuraHelper.AuraEffectUserDefineList[1].WaveEffectUp == 1 ? 1 : 48;
                G20G31_Initial();
                G20G31_PulseEffect();
                AnimationSetting(3);
            }
            else if (AuraHelper.ModelName == "GT51")
            {
                // GT51Zone3Wave plays the master frame index.
                WaveMasterBmpIndex = (AuraHelper.AuraEffectUserDefineList[2].WaveEffectTwoUp == 1 || AuraHelper.AuraEffectUserDefineList[2].WaveEffectUp == 1) ? 1 : 48;
                GT51_Initial();
                GT51_PulseEffect();
                GT51_TimerEffect();
            }
            else if (AuraHelper.ModelName == "GD30")
            {
                GD30_Initial();
                GD30_PulseEffect();
                GD30_TimerEffect();
            }
            else if (AuraHelper.ModelName == "G12")
            {
                G12_Initial();
                G12_PulseEffect();
                AnimationSetting(2);
                G12_Blade();
            }
            else if (AuraHelper.ModelName == "GL12CP")
            {
                GL12CP_Initial();
            }
            else if (AuraHelper.ModelName == "G21")
            {
                G21_Initial();
                G21_PulseEffect();
                AnimationSetting(2);
            }
        }
    }
}
