/*
 * Holds the lighting state of up to four zones in shared static lists, loads it from INI files,
 * saves it back, and sends it to the machine through AuraCommonFunction device calls.
 * InitialAuraIni rebuilds the lists and then ReadAuraIniFile fills them. WriteAuraIniFile saves
 * them through a per-model writer chosen by ModelName. SetBIOS_and_Logfile sends them to hardware
 * through a per-machine method chosen by SupportMachine. ModelName must be set before loading or
 * saving, because nearly every INI section name begins with it. Four-byte commands are sent
 * big-endian, so the first array byte becomes the high byte of the value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Media;
using System.Threading;

namespace AURA.AURA_Model
{
    /// <summary>
    /// Every member is static, so the whole program shares one copy of the zone lists, the selected
    /// profile and the flags. Any caller that changes a list entry changes what the next save or
    /// hardware send uses.
    /// </summary>
    public class AuraHelper
    {
        /// <summary>
        /// Per-zone colour data, where index 0 to 3 stands for zones 1 to 4. The constructor
        /// argument only sets capacity, so the list stays empty until InitialAuraIni adds four
        /// entries. Indexing it before then throws ArgumentOutOfRangeException.
        /// </summary>
        public static List<AuraZoneData> ColorDataClassList = new List<AuraZoneData>(4);
        /// <summary>
        /// Per-zone effect flags, read from the profile file. Index i maps to INI sections named
        /// ModelName + "Zone" + (i+1) + "Effect". INIToServiceID derives each entry's Effect and
        /// Direction from these flags.
        /// </summary>
        public static List<AuraEffectUserDefine> AuraEffectUserDefineList = new List<AuraEffectUserDefine>(4);
        /// <summary>
        /// Standard and recent colour palettes, ten slots each. They are stored in AuraIni under
        /// sections with no model prefix, so every model reads and writes the same palette.
        /// </summary>
        public static StandardRecentColor newStandardRecentColor = new StandardRecentColor();
        /// <summary>
        /// Rebuilt with four new entries on each InitialAuraIni call, in step with the two other
        /// per-zone lists.
        /// </summary>
        public static List<DeviceDetail> DeviceDetailList = new List<DeviceDetail>(4);

        /// <summary>
        /// Machine kind, compared against AuraMainPage.MachineList values. SetBIOS_and_Logfile
        /// switches on it, and ReadAuraIniFile uses it to decide whether to read the G11 brightness
        /// level. A value that matches no case sends nothing to hardware beyond the log header.
        /// </summary>
        public static UInt32 SupportMachine = 0;
        /// <summary>
        /// Prefix for nearly every INI section name; for example, "G12" gives sections such as
        /// "G12Zone1Effect". It also picks the writer in WriteAuraIniFile and the per-model branch
        /// in GL12CM_SetEffectBIOS. With the empty default, section names lose the prefix, such as
        /// "Zone1Effect".
        /// </summary>
        public static String ModelName = "";
        /// <summary>
        /// Four on/off flags keyed by name, each 1 until loaded. ReadAuraIniFile refreshes them
        /// from AuraIni, WriteAuraIniFile saves them back, and GL12CM_SetGeneral turns each value
        /// of 1 into one bit of a HID command. The keys must keep these exact spellings, since
        /// every user looks them up by string.
        /// </summary>
        public static Dictionary<string, int> GeneralEffect = new Dictionary<string, int> { { "BootEffect", 1 },{ "SleepEffect", 1 } ,{ "AwakeEffect", 1 },{ "ShutDownEffect", 1 } };

        public static double dScaleX = 1.0;
        public static double dScaleY = 1.0;
        public static double dDpiFactor = 1.0;
        /// <summary>
        /// Selected profile, as a ModeProfile value from 0 to 4; it decides which INI file holds
        /// the zone settings. Any other number makes ReadAuraIniFile read the zone settings from
        /// AuraIni itself.
        /// </summary>
        public static int iModeProfile = 0;
        public static bool bSupportedOculus = false;

        /// <summary>
        /// All INI paths are fixed once, at type initialisation, from the application base
        /// directory plus the AURA subfolder. AuraIni holds the palettes, global flags and profile
        /// choice; each of the other files holds one profile's zone settings.
        /// </summary>
        public static string AuraIni = AppDomain.CurrentDomain.BaseDirectory + "AURA\\" + "AURA.ini";
        public static string Default1Ini = AppDomain.CurrentDomain.BaseDirectory + "AURA\\" + "Default1.ini";
        public static string Default2Ini = AppDomain.CurrentDomain.BaseDirectory + "AURA\\" + "Default2.ini";
        public static string Profile1Ini = AppDomain.CurrentDomain.BaseDirectory + "AURA\\" + "Profile1.ini";
        public static string Profile2Ini = AppDomain.CurrentDomain.BaseDirectory + "AURA\\" + "Profile2.ini";
        public static string Profile3Ini = AppDomain.CurrentDomain.BaseDirectory + "AURA\\" + "Profile3.ini";
        /// <summary>
        /// Used instead of Default1Ini only when Default1 is selected, CheckOculus returns true,
        /// and ModelName is "G11" or "G20".
        /// </summary>
        public static string DefaultOculusIni = AppDomain.CurrentDomain.BaseDirectory + "AURA\\" + "DefaultOculus.ini";

        /// <summary>
        /// Read from the profile file, with 1 as the default. In SetBIOS_and_Logfile, a value of 1
        /// sends GL12CM effects through the lighting service; any other value sends them over HID.
        /// </summary>
        public static int IsSynPage = 1;

        /// <summary>
        /// The integer values match the iModeProfile numbers stored under the SelectProfile
        /// section. ReadAuraIniFile switches on them to choose a file.
        /// </summary>
        public enum ModeProfile
        {
            Default1 = 0,
            Default2 = 1,
            Profile1 = 2,
            Profile2 = 3,
            Profile3 = 4
        }
        /// <summary>
        /// The values 0, 1 and 2 are treated as silent, gaming and OC mode by
        /// Shutdown_OcBootSettingIniFile and GT51_SetEffectBIOS. GL12CM_SetGeneral only tests for
        /// 1.
        /// </summary>
        public static int OC_Mode;
        /// <summary>
        /// In the bit builders, 0 clears bit 0 and any other value sets it. Old models save this
        /// field, while newer ones save GeneralEffect["BootEffect"], although both are loaded from
        /// the same key.
        /// </summary>
        public static int BootEffect;
        public static int OC_Status;
        /// <summary>
        /// Loaded from and saved to the ModelName + "ZoneIndex" section of the profile file; this
        /// class only stores it.
        /// </summary>
        public static int ZoneIndex;
        /// <summary>
        /// Set once InitHIDControl has run, so the GL12CM methods initialise the HID link only once
        /// while this flag stays true.
        /// </summary>
        public static Boolean initial_HID = false;
        /// <summary>
        /// Loaded from the profile file. G12_WriteAuraIniFile saves it only into Default1Ini, and
        /// only while Default1 is selected.
        /// </summary>
        public static int SyncAll { get ; set; }

        /// <summary>
        /// Rebuilds the three per-zone lists with exactly four fresh entries, reads the selected
        /// profile index, and then loads everything with ReadAuraIniFile. Clearing first keeps
        /// repeated calls at four entries instead of growing the lists. The order matters:
        /// ReadAuraIniFile indexes entries 0 to 3 and uses iModeProfile to choose its file.
        /// </summary>
        public static void InitialAuraIni()
        {
            // Clearing drops any objects other code may still hold from an earlier load; those old
            // objects are no longer updated by reads or used by saves.
            ColorDataClassList.Clear();
            AuraEffectUserDefineList.Clear();
            DeviceDetailList.Clear();
            for (int iCnt = 0; iCnt < 4; iCnt++)
            {
                AuraZoneData ColorDataClass = new AuraZoneData();
                ColorDataClassList.Add(ColorDataClass);

                AuraEffectUserDefine AuraEffectUserDefine = new AuraEffectUserDefine();
                AuraEffectUserDefineList.Add(AuraEffectUserDefine);

                DeviceDetail objDeviceDetail = new DeviceDetail();
                DeviceDetailList.Add(objDeviceDetail);               
            }
            // The profile index lives in AuraIni, not in a profile file, under a section prefixed
            // by ModelName. The default passed is 0, which is Default1.
            iModeProfile = AuraCommonFunction.GetPrivateProfileInt(ModelName + "SelectProfile", "Profile", 0, AuraIni);                      
            ReadAuraIniFile();
        }

        /// <summary>
        /// Loads the shared palettes and global flags from AuraIni, then the per-zone state from
        /// the file chosen by iModeProfile. Existing list objects are overwritten in place, so
        /// InitialAuraIni must have filled the lists first. Each integer read passes a default as
        /// its third argument, such as 1 for Power and 30 and 60 for the temperature bounds.
        /// </summary>
        public static void ReadAuraIniFile()
        {
            newStandardRecentColor.RecentCount = AuraCommonFunction.GetPrivateProfileInt("Selected", "RecentCount", 0, AuraIni);
            // Ten palette slots. The INI sections are numbered from 1, so slot 0 lives in
            // StandardColor1 and RecentColor1.
            for (int iCnt = 0; iCnt < 10; iCnt++)
            {
                // Alpha is not stored in the file, so it is forced to 255. The byte casts keep
                // only the low 8 bits in the default unchecked context, so a stored 300 loads as
                // 44.
                newStandardRecentColor.StandardColor[iCnt].A = 255;
                newStandardRecentColor.StandardColor[iCnt].R = (Byte)AuraCommonFunction.GetPrivateProfileInt("StandardColor" + (iCnt + 1), "R", 0, AuraIni);
                newStandardRecentColor.StandardColor[iCnt].G = (Byte)AuraCommonFunction.GetPrivateProfileInt("StandardColor" + (iCnt + 1), "G", 0, AuraIni);
                newStandardRecentColor.StandardColor[iCnt].B = (Byte)AuraCommonFunction.GetPrivateProfileInt("StandardColor" + (iCnt + 1), "B", 0, AuraIni);
                newStandardRecentColor.StandardCirclePickerX[iCnt] = AuraCommonFunction.GetPrivateProfileInt("StandardColor" + (iCnt + 1), "CirclePickerX", 0, AuraIni);
                newStandardRecentColor.StandardCirclePickerY[iCnt] = AuraCommonFunction.GetPrivateProfileInt("StandardColor" + (iCnt + 1), "CirclePickerY", 0, AuraIni);
                newStandardRecentColor.StandardTrianglePickerX[iCnt] = AuraCommonFunction.GetPrivateProfileInt("StandardColor" + (iCnt + 1), "TrianglePickerX", 0, AuraIni);
                newStandardRecentColor.StandardTrianglePickerY[iCnt] = AuraCommonFunction.GetPrivateProfileInt("StandardColor" + (iCnt + 1), "TrianglePickerY", 0, AuraIni);
                newStandardRecentColor.StandardHue[iCnt] = AuraCommonFunction.GetPrivateProfileInt("StandardColor" + (iCnt + 1), "Hue", 0, AuraIni);
                // IsDefined is read from the RecentColor section, even though it sits between the
                // standard reads in this loop.
                newStandardRecentColor.IsDefined[iCnt] = AuraCommonFunction.GetPrivateProfileInt("RecentColor" + (iCnt + 1), "IsDefined", 0, AuraIni);
                newStandardRecentColor.RecentColor[iCnt].A = 255;
                newStandardRecentColor.RecentColor[iCnt].R = (Byte)AuraCommonFunction.GetPrivateProfileInt("RecentColor" + (iCnt + 1), "R", 0, AuraIni);
                newStandardRecentColor.RecentColor[iCnt].G = (Byte)AuraCommonFunction.GetPrivateProfileInt("RecentColor" + (iCnt + 1), "G", 0, AuraIni);
                newStandardRecentColor.RecentColor[iCnt].B = (Byte)AuraCommonFunction.GetPrivateProfileInt("RecentColor" + (iCnt + 1), "B", 0, AuraIni);
                newStandardRecentColor.RecentCirclePickerX[iCnt] = AuraCommonFunction.GetPrivateProfileInt("RecentColor" + (iCnt + 1), "CirclePickerX", 0, AuraIni);
                newStandardRecentColor.RecentCirclePickerY[iCnt] = AuraCommonFunction.GetPrivateProfileInt("RecentColor" + (iCnt + 1), "CirclePickerY", 0, AuraIni);
                newStandardRecentColor.RecentTrianglePickerX[iCnt] = AuraCommonFunction.GetPrivateProfileInt("RecentColor" + (iCnt + 1), "TrianglePickerX", 0, AuraIni);
                newStandardRecentColor.RecentTrianglePickerY[iCnt] = AuraCommonFunction.GetPrivateProfileInt("RecentColor" + (iCnt + 1), "TrianglePickerY", 0, AuraIni);
                newStandardRecentColor.RecentHue[iCnt] = AuraCommonFunction.GetPrivateProfileInt("RecentColor" + (iCnt + 1), "Hue", 0, AuraIni);
            }
            // Holds the file for the zone settings. Everything read from sSaveFile below follows
            // the selected profile, while OC_Mode, BootEffect and GeneralEffect always come from
            // AuraIni.
            String sSaveFile;
            // Maps the profile number to its file; for example, iModeProfile 3 selects
            // Profile2.ini and 4 selects Profile3.ini.
            switch (iModeProfile)
            {
                case (int)ModeProfile.Default1:
                    // Only Default1 has a second file. DefaultOculus.ini is used when CheckOculus
                    // is true and the model is G11 or G20; otherwise Default1.ini is used.
                    if (AuraCommonFunction.CheckOculus() && (ModelName=="G11" || ModelName == "G20"))
                        sSaveFile = DefaultOculusIni;
                    else
                        sSaveFile = Default1Ini;
                    break;
                case (int)ModeProfile.Default2:
                    sSaveFile = Default2Ini;
                    break;
                case (int)ModeProfile.Profile1:
                    sSaveFile = Profile1Ini;
                    break;
                case (int)ModeProfile.Profile2:
                    sSaveFile = Profile2Ini;
                    break;
                case (int)ModeProfile.Profile3:
                    sSaveFile = Profile3Ini;
                    break;
                // An out-of-range index, such as 7 or -1, reads the zone settings straight from
                // AuraIni.
                default:
                    sSaveFile = AuraIni;
                    break;
            }
            // These advanced settings use AuraIni rather than sSaveFile, so they stay the same
            // when the profile changes.
            OC_Mode = AuraCommonFunction.GetPrivateProfileInt(ModelName + "AdvancedSetting", "OC_Mode", 0, AuraIni);
            // BootEffect and GeneralEffect["BootEffect"] are loaded from the same key, so after a
            // load they agree until one of them is changed.
            BootEffect = AuraCommonFunction.GetPrivateProfileInt(ModelName + "AdvancedSetting", "BootEffect", 1, AuraIni);
            GeneralEffect["BootEffect"] = AuraCommonFunction.GetPrivateProfileInt(ModelName + "AdvancedSetting", "BootEffect", 1, AuraIni);
            GeneralEffect["SleepEffect"] = AuraCommonFunction.GetPrivateProfileInt(ModelName + "AdvancedSetting", "SleepEffect", 1, AuraIni);
            GeneralEffect["ShutDownEffect"] = AuraCommonFunction.GetPrivateProfileInt(ModelName + "AdvancedSetting", "ShutDownEffect", 1, AuraIni);
            GeneralEffect["AwakeEffect"] = AuraCommonFunction.GetPrivateProfileInt(ModelName + "AdvancedSetting", "AwakeEffect", 1, AuraIni);
            // From here on, reads use sSaveFile, so SyncAll, the four tunes, ZoneIndex and
            // IsSynPage all follow the selected profile.
            SyncAll = AuraCommonFunction.GetPrivateProfileInt(ModelName + "AdvancedSetting", "SyncAll", 0, sSaveFile);
            ColorDataClassList[0].tune = AuraCommonFunction.GetPrivateProfileInt(ModelName + "AdvancedSetting", "Zone1TUNE", 0, sSaveFile);
            ColorDataClassList[1].tune = AuraCommonFunction.GetPrivateProfileInt(ModelName + "AdvancedSetting", "Zone2TUNE", 0, sSaveFile);
            ColorDataClassList[2].tune = AuraCommonFunction.GetPrivateProfileInt(ModelName + "AdvancedSetting", "Zone3TUNE", 0, sSaveFile);
            ColorDataClassList[3].tune = AuraCommonFunction.GetPrivateProfileInt(ModelName + "AdvancedSetting", "Zone4TUNE", 0, sSaveFile);
            ZoneIndex = AuraCommonFunction.GetPrivateProfileInt(ModelName + "ZoneIndex", "ZoneIndex", 0, sSaveFile);
            IsSynPage = AuraCommonFunction.GetPrivateProfileInt(ModelName + "AdvancedSetting", "IsSynPage", 1, sSaveFile);
            // Loads all four zones whatever the model, so a model with fewer zones gets the passed
            // defaults wherever its file lacks a zone. For example, G12 zone 2 reads the section
            // "G12Zone2Effect".
            for (int iCnt = 0; iCnt < 4; iCnt++)
            {
                // Power defaults to 1 while every effect flag defaults to 0. A zone missing from
                // the file is therefore powered on, and INIToServiceID gives it Static.
                AuraEffectUserDefineList[iCnt].Power = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "Power", 1, sSaveFile);
                AuraEffectUserDefineList[iCnt].StaticEffect = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "StaticEffect", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].PulseEffect = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "PulseEffect", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].PulseEffectSlow = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "PulseEffectSlow", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].PulseEffectFast = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "PulseEffectFast", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].WaveEffect = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffect", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].WaveEffectUp = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectUp", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].WaveEffectDown = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectDown", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].WaveEffectTwoUp = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectTwoUp", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].WaveEffectTwoDown = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectTwoDown", 0, sSaveFile);                
                AuraEffectUserDefineList[iCnt].WaveEffectSlow = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectSlow", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].WaveEffectFast = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectFast", 0, sSaveFile);
                // The key is the lowercase "speed", matching what G12_WriteAuraIniFile writes.
                AuraEffectUserDefineList[iCnt].Speed = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "speed", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].WaveEffectLeft = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectLeft", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].WaveEffectRight = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectRight", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].RainbowEffect = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "RainbowEffect", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].CometEffect = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "CometEffect", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].StrobingEffect = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "StrobingEffect", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].ColorCycleEffect = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "ColorCycleEffect", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].MusicEffect = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "MusicEffect", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].TemperatureEffect = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "TemperatureEffect", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].FlashAndDashEffect = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "FlashAndDashEffect", 0, sSaveFile);
                AuraEffectUserDefineList[iCnt].BladeEffect = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "BladeEffect", 0, sSaveFile);
                // The temperature bounds sit in a separate per-zone AdvancedSetting section, not
                // in the Effect section.
                AuraEffectUserDefineList[iCnt].TemperatureLowerBnd = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "AdvancedSetting", "TemperatureLowerBnd", 30, sSaveFile);
                AuraEffectUserDefineList[iCnt].TemperatureUpperBnd = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "AdvancedSetting", "TemperatureUpperBnd", 60, sSaveFile);
                AuraEffectUserDefineList[iCnt].Music_Index = AuraCommonFunction.GetPrivateProfileInt(ModelName + "Zone" + (iCnt + 1) + "Effect", "Music_Index", 0, sSaveFile);
                // Called once per zone iteration, and each call recomputes Effect for all four
                // entries. Only the call made after zone 4 has loaded sees every zone's new flags,
                // so the values left after the loop match the file.
                INIToServiceID();
                // Count, start index and seconds for all zones share one ModelName + "CycleColor"
                // section, with the zone number in the key, such as "Zone2ColorCount" and "SEC2".
                String sZone = ModelName + "CycleColor";
                ColorDataClassList[iCnt].colorCount = AuraCommonFunction.GetPrivateProfileInt(sZone, "Zone" + (iCnt + 1) + "ColorCount", 0, sSaveFile);
                ColorDataClassList[iCnt].colorIndex = AuraCommonFunction.GetPrivateProfileInt(sZone, "Zone" + (iCnt + 1) + "ColorIndex", 0, sSaveFile);
                ColorDataClassList[iCnt].sec = AuraCommonFunction.GetPrivateProfileInt(sZone, "SEC" + (iCnt + 1), 0, sSaveFile);
                // Ten colour slots per zone, each in its own section; for example, zone 1 slot 3
                // of a G20 is "G20Zone1CycleColor3". Alpha is again forced to 255.
                for (int iCnt2 = 0; iCnt2 < 10; iCnt2++)
                {
                    sZone = ModelName + "Zone" + (iCnt + 1) + "CycleColor" + (iCnt2 + 1);
                    ColorDataClassList[iCnt].zoneColor[iCnt2].A = 255;
                    ColorDataClassList[iCnt].zoneColor[iCnt2].R = (Byte)AuraCommonFunction.GetPrivateProfileInt(sZone, "R", 0, sSaveFile);
                    ColorDataClassList[iCnt].zoneColor[iCnt2].G = (Byte)AuraCommonFunction.GetPrivateProfileInt(sZone, "G", 0, sSaveFile);
                    ColorDataClassList[iCnt].zoneColor[iCnt2].B = (Byte)AuraCommonFunction.GetPrivateProfileInt(sZone, "B", 0, sSaveFile);
                    ColorDataClassList[iCnt].CirclePickerX[iCnt2] = AuraCommonFunction.GetPrivateProfileInt(sZone, "CirclePickerX", 0, sSaveFile);
                    ColorDataClassList[iCnt].CirclePickerY[iCnt2] = AuraCommonFunction.GetPrivateProfileInt(sZone, "CirclePickerY", 0, sSaveFile);
                    ColorDataClassList[iCnt].TrianglePickerX[iCnt2] = AuraCommonFunction.GetPrivateProfileInt(sZone, "TrianglePickerX", 0, sSaveFile);
                    ColorDataClassList[iCnt].TrianglePickerY[iCnt2] = AuraCommonFunction.GetPrivateProfileInt(sZone, "TrianglePickerY", 0, sSaveFile);
                    ColorDataClassList[iCnt].Hue[iCnt2] = AuraCommonFunction.GetPrivateProfileInt(sZone, "Hue", 0, sSaveFile);                    
                }            
            }
            // G11 keeps its zone 2 brightness level in the first cycle-colour section of zone 2.
            // This branch is chosen by SupportMachine, while the GT51 branch below is chosen by
            // ModelName.
            if (SupportMachine == (UInt32)AuraMainPage.MachineList.G11)
            {
                ColorDataClassList[1].BrightnessLevel = AuraCommonFunction.GetPrivateProfileInt("G11" + "Zone" + 2 + "CycleColor" + 1, "BrightnessLevel", 0, sSaveFile);
            }
            else if (ModelName == "GT51")
            {
                // For GT51, zones 3 and 4 keep slot 0's RGB and a brightness level in their own
                // Brightness sections. Because these reads come after the cycle-colour loop, they
                // replace whatever slot 0 received there. Alpha keeps the 255 set in the loop.
                ColorDataClassList[2].zoneColor[0].R = (Byte)AuraCommonFunction.GetPrivateProfileInt("GT51" + "Zone" + 3 + "Brightness", "R", 0, sSaveFile);
                ColorDataClassList[2].zoneColor[0].G = (Byte)AuraCommonFunction.GetPrivateProfileInt("GT51" + "Zone" + 3 + "Brightness", "G", 0, sSaveFile);
                ColorDataClassList[2].zoneColor[0].B = (Byte)AuraCommonFunction.GetPrivateProfileInt("GT51" + "Zone" + 3 + "Brightness", "B", 0, sSaveFile);
                ColorDataClassList[2].BrightnessLevel = AuraCommonFunction.GetPrivateProfileInt("GT51" + "Zone" + 3 + "Brightness", "BrightnessLevel", 0, sSaveFile);
                ColorDataClassList[3].zoneColor[0].R = (Byte)AuraCommonFunction.GetPrivateProfileInt("GT51" + "Zone" + 4 + "Brightness", "R", 0, sSaveFile);
                ColorDataClassList[3].zoneColor[0].G = (Byte)AuraCommonFunction.GetPrivateProfileInt("GT51" + "Zone" + 4 + "Brightness", "G", 0, sSaveFile);
                ColorDataClassList[3].zoneColor[0].B = (Byte)AuraCommonFunction.GetPrivateProfileInt("GT51" + "Zone" + 4 + "Brightness", "B", 0, sSaveFile);
                ColorDataClassList[3].BrightnessLevel = AuraCommonFunction.GetPrivateProfileInt("GT51" + "Zone" + 4 + "Brightness", "BrightnessLevel", 0, sSaveFile);
            }
        }

        /// <summary>
        /// Turns each zone's flags into one AuraMainPage.SvrEffectMode code, testing them in a
        /// fixed order: static, pulse, rainbow, colour cycle, comet, flash, strobing, temperature,
        /// music, blade. The first flag equal to 1 wins, so a zone with both StaticEffect and
        /// PulseEffect set becomes Static. A zone with no flag set also becomes Static. Rainbow,
        /// comet and flash also set Direction: Left when WaveEffectUp is 1, otherwise Right.
        /// </summary>
        private static void INIToServiceID()
        {
            // Capacity is 4 because InitialAuraIni adds four entries to a list created with
            // capacity 4. The loop relies on the list holding at least Capacity entries.
            for (int i = 0; i < AuraEffectUserDefineList.Capacity; i++)
            {
                if (AuraEffectUserDefineList[i].StaticEffect == 1)
                    AuraEffectUserDefineList[i].Effect = (int)AuraMainPage.SvrEffectMode.Static;
                else if (AuraEffectUserDefineList[i].PulseEffect == 1)
                    AuraEffectUserDefineList[i].Effect = (int)AuraMainPage.SvrEffectMode.Pulse;
                else if (AuraEffectUserDefineList[i].RainbowEffect == 1)
                {
                    AuraEffectUserDefineList[i].Effect = (int)AuraMainPage.SvrEffectMode.Rainbow;
                    AuraEffectUserDefineList[i].Direction = AuraEffectUserDefineList[i].WaveEffectUp == 1 ? (int)FormationDirection.Left : (int)FormationDirection.Right;
                }
                else if (AuraEffectUserDefineList[i].ColorCycleEffect == 1)
                    AuraEffectUserDefineList[i].Effect = (int)AuraMainPage.SvrEffectMode.ColorCycle;
                else if (AuraEffectUserDefineList[i].CometEffect == 1 && AuraEffectUserDefineList[i].FlashAndDashEffect == 0)
                {
                    AuraEffectUserDefineList[i].Effect = (int)AuraMainPage.SvrEffectMode.Comet;
                    AuraEffectUserDefineList[i].Direction = AuraEffectUserDefineList[i].WaveEffectUp == 1 ? (int)FormationDirection.Left : (int)FormationDirection.Right;
                }
                else if (AuraEffectUserDefineList[i].CometEffect == 1 && AuraEffectUserDefineList[i].FlashAndDashEffect == 1)
                {
                    AuraEffectUserDefineList[i].Effect = (int)AuraMainPage.SvrEffectMode.Flash;
                    AuraEffectUserDefineList[i].Direction = AuraEffectUserDefineList[i].WaveEffectUp == 1 ? (int)FormationDirection.Left : (int)FormationDirection.Right;
                }
                else if (AuraEffectUserDefineList[i].StrobingEffect == 1)
                    AuraEffectUserDefineList[i].Effect = (int)AuraMainPage.SvrEffectMode.Strobing;
                else if (AuraEffectUserDefineList[i].TemperatureEffect == 1)
                    AuraEffectUserDefineList[i].Effect = (int)AuraMainPage.SvrEffectMode.Temperature;
                else if (AuraEffectUserDefineList[i].MusicEffect == 1)
                    AuraEffectUserDefineList[i].Effect = (int)AuraMainPage.SvrEffectMode.Music;
                else if (AuraEffectUserDefineList[i].BladeEffect == 1)
                    AuraEffectUserDefineList[i].Effect = (int)AuraMainPage.SvrEffectMode.ROG_Blade;
                else
                    AuraEffectUserDefineList[i].Effect = (int)AuraMainPage.SvrEffectMode.Static;
            }
        }

        /// <summary>
        /// Saves only what G11 uses. The profile index goes into AuraIni. Into Inifile go the tunes
        /// of zones 1 and 2, the zone index, zone 1's power and pulse flags, zone 1's cycle data
        /// with colour slot 1, zone 2's power, and zone 2's brightness level. The effect and colour
        /// sections use the literal "G11" prefix rather than ModelName, so they match the reads
        /// only while ModelName is "G11", as it is when WriteAuraIniFile calls this.
        /// </summary>
        public static void G11_WriteAuraIniFile(String Inifile)
        {
            // The profile choice always goes to AuraIni, whichever file Inifile names, because
            // InitialAuraIni reads it from there.
            AuraCommonFunction.WritePrivateProfileString(ModelName + "SelectProfile", "Profile", iModeProfile + "", AuraIni);
            AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "Zone1TUNE", ColorDataClassList[0].tune + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "Zone2TUNE", ColorDataClassList[1].tune + "", Inifile);            
            // Values are written with + "" so they are stored as decimal text, which is the form
            // the integer reads in ReadAuraIniFile take back.
            AuraCommonFunction.WritePrivateProfileString(ModelName + "ZoneIndex", "ZoneIndex", ZoneIndex + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("G11Zone1Effect", "Power", AuraEffectUserDefineList[0].Power + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("G11Zone1Effect", "StaticEffect", AuraEffectUserDefineList[0].StaticEffect + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("G11Zone1Effect", "PulseEffect", AuraEffectUserDefineList[0].PulseEffect + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("G11Zone1Effect", "PulseEffectSlow", AuraEffectUserDefineList[0].PulseEffectSlow + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("G11Zone1Effect", "PulseEffectFast", AuraEffectUserDefineList[0].PulseEffectFast + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("G11Zone2Effect", "Power", AuraEffectUserDefineList[1].Power + "", Inifile);

            // Only slot 1 of zone 1 is saved, matching G11_SetEffectBIOS, which sends only
            // zoneColor[0].
            AuraCommonFunction.WritePrivateProfileString("G11CycleColor", "Zone1ColorCount", ColorDataClassList[0].colorCount + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("G11CycleColor", "Zone1ColorIndex", ColorDataClassList[0].colorIndex + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("G11CycleColor", "SEC1", ColorDataClassList[0].sec + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("G11Zone1CycleColor1", "R", ColorDataClassList[0].zoneColor[0].R + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("G11Zone1CycleColor1", "G", ColorDataClassList[0].zoneColor[0].G + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("G11Zone1CycleColor1", "B", ColorDataClassList[0].zoneColor[0].B + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("G11Zone1CycleColor1", "CirclePickerX", ColorDataClassList[0].CirclePickerX[0] + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("G11Zone1CycleColor1", "CirclePickerY", ColorDataClassList[0].CirclePickerY[0] + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("G11Zone1CycleColor1", "TrianglePickerX", ColorDataClassList[0].TrianglePickerX[0] + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("G11Zone1CycleColor1", "TrianglePickerY", ColorDataClassList[0].TrianglePickerY[0] + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("G11Zone1CycleColor1", "Hue", ColorDataClassList[0].Hue[0] + "", Inifile);
            // The section matches the one ReadAuraIniFile reads for the G11 brightness level.
            AuraCommonFunction.WritePrivateProfileString("G11Zone2CycleColor1", "BrightnessLevel", ColorDataClassList[1].BrightnessLevel + "", Inifile);

        }

        /// <summary>
        /// Saves three zones for G20 and G31: the tunes, the zone index, and each zone's power,
        /// pulse flags, cycle data and all ten colour slots. Wave flags are saved for zones 1 and 2
        /// only. A G31 also saves zone 4's power, the only zone 4 value G31_Zone4BIOS reads.
        /// </summary>
        public static void G20G31_WriteAuraIniFile(String Inifile)
        {
            AuraCommonFunction.WritePrivateProfileString(ModelName + "SelectProfile", "Profile", iModeProfile + "", AuraIni);
            AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "Zone1TUNE", ColorDataClassList[0].tune + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "Zone2TUNE", ColorDataClassList[1].tune + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "Zone3TUNE", ColorDataClassList[2].tune + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString(ModelName + "ZoneIndex", "ZoneIndex", ZoneIndex + "", Inifile);
            // Zones 1 to 3 only; entry 3 is handled separately below, and only for G31.
            for (int iCnt = 0; iCnt < 3; iCnt++)
            {
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "Power", AuraEffectUserDefineList[iCnt].Power + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "StaticEffect", AuraEffectUserDefineList[iCnt].StaticEffect + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "PulseEffect", AuraEffectUserDefineList[iCnt].PulseEffect + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "PulseEffectSlow", AuraEffectUserDefineList[iCnt].PulseEffectSlow + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "PulseEffectFast", AuraEffectUserDefineList[iCnt].PulseEffectFast + "", Inifile);

                // Wave settings are saved only for zones 1 and 2, matching G20G31_SetEffectBIOS,
                // which sends wave commands only for those zones.
                if (iCnt == 0 || iCnt == 1)
                {
                    AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffect", AuraEffectUserDefineList[iCnt].WaveEffect + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectUp", AuraEffectUserDefineList[iCnt].WaveEffectUp + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectDown", AuraEffectUserDefineList[iCnt].WaveEffectDown + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectTwoUp", AuraEffectUserDefineList[iCnt].WaveEffectTwoUp + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectTwoDown", AuraEffectUserDefineList[iCnt].WaveEffectTwoDown + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectSlow", AuraEffectUserDefineList[iCnt].WaveEffectSlow + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectFast", AuraEffectUserDefineList[iCnt].WaveEffectFast + "", Inifile);
                }
                // The count, start index and seconds share one section, with the zone number
                // inside each key.
                String sSavePath = ModelName + "CycleColor";
                AuraCommonFunction.WritePrivateProfileString(sSavePath, "Zone" + (iCnt + 1) + "ColorCount", ColorDataClassList[iCnt].colorCount + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(sSavePath, "Zone" + (iCnt + 1) + "ColorIndex", ColorDataClassList[iCnt].colorIndex + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(sSavePath, "SEC" + (iCnt + 1), ColorDataClassList[iCnt].sec + "", Inifile);
                // All ten slots are written even when colorCount is smaller, so slots past the
                // count keep whatever values they hold in memory.
                for (int iCnt2 = 0; iCnt2 < 10; iCnt2++)
                {
                    String sSaveZone = ModelName + "Zone" + (iCnt + 1) + "CycleColor" + (iCnt2 + 1) + "";
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "R", ColorDataClassList[iCnt].zoneColor[iCnt2].R + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "G", ColorDataClassList[iCnt].zoneColor[iCnt2].G + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "B", ColorDataClassList[iCnt].zoneColor[iCnt2].B + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "CirclePickerX", ColorDataClassList[iCnt].CirclePickerX[iCnt2] + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "CirclePickerY", ColorDataClassList[iCnt].CirclePickerY[iCnt2] + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "TrianglePickerX", ColorDataClassList[iCnt].TrianglePickerX[iCnt2] + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "TrianglePickerY", ColorDataClassList[iCnt].TrianglePickerY[iCnt2] + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "Hue", ColorDataClassList[iCnt].Hue[iCnt2] + "", Inifile);
                }

            }
            if (ModelName == "G31")
            {
                // Zone 4 has only a power value to save; colours and effects for entry 3 are not
                // written.
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone4Effect", "Power", AuraEffectUserDefineList[3].Power + "", Inifile);
            }
        }

        /// <summary>
        /// Used for both G12 and G21. Saves three tunes, but the full effect flag set, speed, music
        /// index, temperature bounds and ten colour slots for two zones only. Every key and section
        /// name matches a read in ReadAuraIniFile, including the lowercase "speed".
        /// </summary>
        public static void G12_WriteAuraIniFile(String Inifile)
        {
            AuraCommonFunction.WritePrivateProfileString(ModelName + "SelectProfile", "Profile", iModeProfile + "", AuraIni);
            AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "Zone1TUNE", ColorDataClassList[0].tune + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "Zone2TUNE", ColorDataClassList[1].tune + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "Zone3TUNE", ColorDataClassList[2].tune + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString(ModelName + "ZoneIndex", "ZoneIndex", ZoneIndex + "", Inifile);
            // SyncAll goes only to Default1Ini and only while Default1 is selected; under any
            // other profile, this method does not save the in-memory value.
            if (iModeProfile == (int)ModeProfile.Default1)
            {
                AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "SyncAll", SyncAll + "", Default1Ini);
            }
            // Two zones are saved, matching GL12CM_SetEffectBIOS, which sends list entries 0 and 1
            // only.
            for (int iCnt = 0; iCnt < 2; iCnt++)
            {
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "Power", AuraEffectUserDefineList[iCnt].Power + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "StaticEffect", AuraEffectUserDefineList[iCnt].StaticEffect + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "PulseEffect", AuraEffectUserDefineList[iCnt].PulseEffect + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "PulseEffectSlow", AuraEffectUserDefineList[iCnt].PulseEffectSlow + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "PulseEffectFast", AuraEffectUserDefineList[iCnt].PulseEffectFast + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "speed", AuraEffectUserDefineList[iCnt].Speed + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffect", AuraEffectUserDefineList[iCnt].WaveEffect + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectUp", AuraEffectUserDefineList[iCnt].WaveEffectUp + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectDown", AuraEffectUserDefineList[iCnt].WaveEffectDown + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectTwoUp", AuraEffectUserDefineList[iCnt].WaveEffectTwoUp + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectTwoDown", AuraEffectUserDefineList[iCnt].WaveEffectTwoDown + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectSlow", AuraEffectUserDefineList[iCnt].WaveEffectSlow + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectFast", AuraEffectUserDefineList[iCnt].WaveEffectFast + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectLeft", AuraEffectUserDefineList[iCnt].WaveEffectLeft + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectRight", AuraEffectUserDefineList[iCnt].WaveEffectRight + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "RainbowEffect", AuraEffectUserDefineList[iCnt].RainbowEffect + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "CometEffect", AuraEffectUserDefineList[iCnt].CometEffect + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "StrobingEffect", AuraEffectUserDefineList[iCnt].StrobingEffect + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "ColorCycleEffect", AuraEffectUserDefineList[iCnt].ColorCycleEffect + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "TemperatureEffect", AuraEffectUserDefineList[iCnt].TemperatureEffect + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "MusicEffect", AuraEffectUserDefineList[iCnt].MusicEffect + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "FlashAndDashEffect", AuraEffectUserDefineList[iCnt].FlashAndDashEffect + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "BladeEffect", AuraEffectUserDefineList[iCnt].BladeEffect + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "Music_Index", AuraEffectUserDefineList[iCnt].Music_Index + "", Inifile);
                // The temperature bounds go to the per-zone AdvancedSetting section, not the
                // Effect section, as ReadAuraIniFile expects.
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "AdvancedSetting", "TemperatureUpperBnd", AuraEffectUserDefineList[iCnt].TemperatureUpperBnd + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "AdvancedSetting", "TemperatureLowerBnd", AuraEffectUserDefineList[iCnt].TemperatureLowerBnd + "", Inifile);
        
                // The colour layout is the same as in G20G31_WriteAuraIniFile: one shared section
                // for the counts, then one section per slot.
                String sSavePath = ModelName + "CycleColor";
                AuraCommonFunction.WritePrivateProfileString(sSavePath, "Zone" + (iCnt + 1) + "ColorCount", ColorDataClassList[iCnt].colorCount + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(sSavePath, "Zone" + (iCnt + 1) + "ColorIndex", ColorDataClassList[iCnt].colorIndex + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(sSavePath, "SEC" + (iCnt + 1), ColorDataClassList[iCnt].sec + "", Inifile);
                for (int iCnt2 = 0; iCnt2 < 10; iCnt2++)
                {
                    String sSaveZone = ModelName + "Zone" + (iCnt + 1) + "CycleColor" + (iCnt2 + 1) + "";
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "R", ColorDataClassList[iCnt].zoneColor[iCnt2].R + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "G", ColorDataClassList[iCnt].zoneColor[iCnt2].G + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "B", ColorDataClassList[iCnt].zoneColor[iCnt2].B + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "CirclePickerX", ColorDataClassList[iCnt].CirclePickerX[iCnt2] + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "CirclePickerY", ColorDataClassList[iCnt].CirclePickerY[iCnt2] + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "TrianglePickerX", ColorDataClassList[iCnt].TrianglePickerX[iCnt2] + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "TrianglePickerY", ColorDataClassList[iCnt].TrianglePickerY[iCnt2] + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "Hue", ColorDataClassList[iCnt].Hue[iCnt2] + "", Inifile);
                }
            }
        }

        /// <summary>
        /// Saves four GT51 zones. It writes the tunes, the zone index, and each zone's power, pulse
        /// flags and cycle counts. Wave flags are written for zone 3 only and colour slots for
        /// zones 1 and 2 only. Finally it writes slot 0's colour and the brightness level of zones
        /// 3 and 4 into their own Brightness sections.
        /// </summary>
        public static void GT51_WriteAuraIniFile(String Inifile)
        {
            AuraCommonFunction.WritePrivateProfileString(ModelName + "SelectProfile", "Profile", iModeProfile + "", AuraIni);
            AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "Zone1TUNE", ColorDataClassList[0].tune + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "Zone2TUNE", ColorDataClassList[1].tune + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "Zone3TUNE", ColorDataClassList[2].tune + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "Zone4TUNE", ColorDataClassList[3].tune + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString(ModelName + "ZoneIndex", "ZoneIndex", ZoneIndex + "", Inifile);
            // Each zone's power and pulse flags are written whatever its role; only the wave and
            // colour parts vary by zone.
            for (int iCnt = 0; iCnt < 4; iCnt++)
            {
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "Power", AuraEffectUserDefineList[iCnt].Power + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "StaticEffect", AuraEffectUserDefineList[iCnt].StaticEffect + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "PulseEffect", AuraEffectUserDefineList[iCnt].PulseEffect + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "PulseEffectSlow", AuraEffectUserDefineList[iCnt].PulseEffectSlow + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "PulseEffectFast", AuraEffectUserDefineList[iCnt].PulseEffectFast + "", Inifile);
                // WAVE only for Zone 3
                if (iCnt == 2)
                {
                    AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffect", AuraEffectUserDefineList[iCnt].WaveEffect + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectUp", AuraEffectUserDefineList[iCnt].WaveEffectUp + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectDown", AuraEffectUserDefineList[iCnt].WaveEffectDown + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectTwoUp", AuraEffectUserDefineList[iCnt].WaveEffectTwoUp + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectTwoDown", AuraEffectUserDefineList[iCnt].WaveEffectTwoDown + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectSlow", AuraEffectUserDefineList[iCnt].WaveEffectSlow + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(ModelName + "Zone" + (iCnt + 1) + "Effect", "WaveEffectFast", AuraEffectUserDefineList[iCnt].WaveEffectFast + "", Inifile);
                }
                
                // Cycle count, index and seconds are saved for all four zones, even the two whose
                // colour slots are skipped.
                String sSavePath = ModelName + "CycleColor";
                AuraCommonFunction.WritePrivateProfileString(sSavePath, "Zone" + (iCnt + 1) + "ColorCount", ColorDataClassList[iCnt].colorCount + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(sSavePath, "Zone" + (iCnt + 1) + "ColorIndex", ColorDataClassList[iCnt].colorIndex + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(sSavePath, "SEC" + (iCnt + 1), ColorDataClassList[iCnt].sec + "", Inifile);
                for (int iCnt2 = 0; iCnt2 < 10; iCnt2++)
                {
                    // For zones 3 and 4, the inner loop exits at once, so their cycle-colour slot
                    // sections keep their old contents; their single colour is saved in the
                    // Brightness sections after the loop.
                    if (iCnt >= 2) //Zone Color only 0, 1
                        break;
                    String sSaveZone = ModelName + "Zone" + (iCnt + 1) + "CycleColor" + (iCnt2 + 1) + "";
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "R", ColorDataClassList[iCnt].zoneColor[iCnt2].R + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "G", ColorDataClassList[iCnt].zoneColor[iCnt2].G + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "B", ColorDataClassList[iCnt].zoneColor[iCnt2].B + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "CirclePickerX", ColorDataClassList[iCnt].CirclePickerX[iCnt2] + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "CirclePickerY", ColorDataClassList[iCnt].CirclePickerY[iCnt2] + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "TrianglePickerX", ColorDataClassList[iCnt].TrianglePickerX[iCnt2] + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "TrianglePickerY", ColorDataClassList[iCnt].TrianglePickerY[iCnt2] + "", Inifile);
                    AuraCommonFunction.WritePrivateProfileString(sSaveZone, "Hue", ColorDataClassList[iCnt].Hue[iCnt2] + "", Inifile);
                }
            }
            // The literal "GT51" prefix matches the Brightness reads in ReadAuraIniFile, which are
            // hard-coded the same way.
            AuraCommonFunction.WritePrivateProfileString("GT51Zone" + 3 + "Brightness", "R", ColorDataClassList[2].zoneColor[0].R + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("GT51Zone" + 3 + "Brightness", "G", ColorDataClassList[2].zoneColor[0].G + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("GT51Zone" + 3 + "Brightness", "B", ColorDataClassList[2].zoneColor[0].B + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("GT51Zone" + 3 + "Brightness", "BrightnessLevel", ColorDataClassList[2].BrightnessLevel + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("GT51Zone" + 4 + "Brightness", "R", ColorDataClassList[3].zoneColor[0].R + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("GT51Zone" + 4 + "Brightness", "G", ColorDataClassList[3].zoneColor[0].G + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("GT51Zone" + 4 + "Brightness", "B", ColorDataClassList[3].zoneColor[0].B + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("GT51Zone" + 4 + "Brightness", "BrightnessLevel", ColorDataClassList[3].BrightnessLevel + "", Inifile);
        }

        /// <summary>
        /// Saves one GD30 zone. The profile index, BootEffect and zone 1 tune are written once
        /// under ModelName and once under the literal "GD30" prefix. When ModelName is "GD30", as
        /// it is when WriteAuraIniFile calls this, both writes hit the same keys. The rest uses
        /// only the literal prefix.
        /// </summary>
        public static void GD30_WriteAuraIniFile(String Inifile)
        {
            AuraCommonFunction.WritePrivateProfileString(ModelName + "SelectProfile", "Profile", iModeProfile + "", AuraIni);
            // BootEffect goes to AuraIni here, even though WriteAuraIniFile has already written
            // the same key just before calling this writer.
            AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "BootEffect", BootEffect + "", AuraIni);
            AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "Zone1TUNE", ColorDataClassList[0].tune + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("GD30" + "SelectProfile", "Profile", iModeProfile + "", AuraIni);
            AuraCommonFunction.WritePrivateProfileString("GD30" + "AdvancedSetting", "BootEffect", BootEffect + "", AuraIni);
            AuraCommonFunction.WritePrivateProfileString("GD30" + "AdvancedSetting", "Zone1TUNE", ColorDataClassList[0].tune + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("GD30" + "ZoneIndex", "ZoneIndex", ZoneIndex + "", Inifile);
            // Only zone 1's power and pulse flags are saved, which are the flags
            // GD30_SetEffectBIOS reads, along with StaticEffect.
            AuraCommonFunction.WritePrivateProfileString("GD30" + "Zone1Effect", "Power", AuraEffectUserDefineList[0].Power + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("GD30" + "Zone1Effect", "StaticEffect", AuraEffectUserDefineList[0].StaticEffect + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("GD30" + "Zone1Effect", "PulseEffect", AuraEffectUserDefineList[0].PulseEffect + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("GD30" + "Zone1Effect", "PulseEffectSlow", AuraEffectUserDefineList[0].PulseEffectSlow + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("GD30" + "Zone1Effect", "PulseEffectFast", AuraEffectUserDefineList[0].PulseEffectFast + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("GD30" + "CycleColor", "Zone1ColorCount", ColorDataClassList[0].colorCount + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("GD30" + "CycleColor", "Zone1ColorIndex", ColorDataClassList[0].colorIndex + "", Inifile);
            AuraCommonFunction.WritePrivateProfileString("GD30" + "CycleColor", "SEC1", ColorDataClassList[0].sec + "", Inifile);
            // All ten colour slots of zone 1 go to sections "GD30Zone1CycleColor1" through
            // "GD30Zone1CycleColor10".
            for (int iCnt2 = 0; iCnt2 < 10; iCnt2++)
            {
                String sSaveZone = "GD30" + "Zone1CycleColor" + (iCnt2 + 1) + "";
                AuraCommonFunction.WritePrivateProfileString(sSaveZone, "R", ColorDataClassList[0].zoneColor[iCnt2].R + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(sSaveZone, "G", ColorDataClassList[0].zoneColor[iCnt2].G + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(sSaveZone, "B", ColorDataClassList[0].zoneColor[iCnt2].B + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(sSaveZone, "CirclePickerX", ColorDataClassList[0].CirclePickerX[iCnt2] + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(sSaveZone, "CirclePickerY", ColorDataClassList[0].CirclePickerY[iCnt2] + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(sSaveZone, "TrianglePickerX", ColorDataClassList[0].TrianglePickerX[iCnt2] + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(sSaveZone, "TrianglePickerY", ColorDataClassList[0].TrianglePickerY[iCnt2] + "", Inifile);
                AuraCommonFunction.WritePrivateProfileString(sSaveZone, "Hue", ColorDataClassList[0].Hue[iCnt2] + "", Inifile);
            }
        }

        /// <summary>
        /// Saves the shared palettes and global flags to AuraIni, then hands Inifile to the writer
        /// that matches ModelName. G12 and G21 share a writer, as do G20 and G31; any other
        /// ModelName saves only the shared part. The next load reads zone settings from the file
        /// picked by iModeProfile, so data written to a different Inifile is not what
        /// ReadAuraIniFile sees.
        /// </summary>
        public static void WriteAuraIniFile(String Inifile)
        {
            AuraCommonFunction.WritePrivateProfileString("Selected", "RecentCount", newStandardRecentColor.RecentCount + "", AuraIni);
            // Mirrors the palette loop in ReadAuraIniFile. Alpha is not written because the reader
            // forces it to 255.
            for (int iCnt = 0; iCnt < 10; iCnt++)
            {
                AuraCommonFunction.WritePrivateProfileString("StandardColor" + (iCnt + 1), "R", newStandardRecentColor.StandardColor[iCnt].R + "", AuraIni);
                AuraCommonFunction.WritePrivateProfileString("StandardColor" + (iCnt + 1), "G", newStandardRecentColor.StandardColor[iCnt].G + "", AuraIni);
                AuraCommonFunction.WritePrivateProfileString("StandardColor" + (iCnt + 1), "B", newStandardRecentColor.StandardColor[iCnt].B + "", AuraIni);
                AuraCommonFunction.WritePrivateProfileString("StandardColor" + (iCnt + 1), "CirclePickerX", newStandardRecentColor.StandardCirclePickerX[iCnt] + "", AuraIni);
                AuraCommonFunction.WritePrivateProfileString("StandardColor" + (iCnt + 1), "CirclePickerY", newStandardRecentColor.StandardCirclePickerY[iCnt] + "", AuraIni);
                AuraCommonFunction.WritePrivateProfileString("StandardColor" + (iCnt + 1), "TrianglePickerX", newStandardRecentColor.StandardTrianglePickerX[iCnt] + "", AuraIni);
                AuraCommonFunction.WritePrivateProfileString("StandardColor" + (iCnt + 1), "TrianglePickerY", newStandardRecentColor.StandardTrianglePickerY[iCnt] + "", AuraIni);
                AuraCommonFunction.WritePrivateProfileString("StandardColor" + (iCnt + 1), "Hue", newStandardRecentColor.StandardHue[iCnt] + "", AuraIni);
                AuraCommonFunction.WritePrivateProfileString("RecentColor" + (iCnt + 1), "IsDefined", newStandardRecentColor.IsDefined[iCnt] + "", AuraIni);
                AuraCommonFunction.WritePrivateProfileString("RecentColor" + (iCnt + 1), "R", newStandardRecentColor.RecentColor[iCnt].R + "", AuraIni);
                AuraCommonFunction.WritePrivateProfileString("RecentColor" + (iCnt + 1), "G", newStandardRecentColor.RecentColor[iCnt].G + "", AuraIni);
                AuraCommonFunction.WritePrivateProfileString("RecentColor" + (iCnt + 1), "B", newStandardRecentColor.RecentColor[iCnt].B + "", AuraIni);
                AuraCommonFunction.WritePrivateProfileString("RecentColor" + (iCnt + 1), "CirclePickerX", newStandardRecentColor.RecentCirclePickerX[iCnt] + "", AuraIni);
                AuraCommonFunction.WritePrivateProfileString("RecentColor" + (iCnt + 1), "CirclePickerY", newStandardRecentColor.RecentCirclePickerY[iCnt] + "", AuraIni);
                AuraCommonFunction.WritePrivateProfileString("RecentColor" + (iCnt + 1), "TrianglePickerX", newStandardRecentColor.RecentTrianglePickerX[iCnt] + "", AuraIni);
                AuraCommonFunction.WritePrivateProfileString("RecentColor" + (iCnt + 1), "TrianglePickerY", newStandardRecentColor.RecentTrianglePickerY[iCnt] + "", AuraIni);
                AuraCommonFunction.WritePrivateProfileString("RecentColor" + (iCnt + 1), "Hue", newStandardRecentColor.RecentHue[iCnt] + "", AuraIni);

            }
            // OC_Mode is saved to AuraIni with the ModelName prefix, matching where
            // ReadAuraIniFile loads it.
            AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "OC_Mode", OC_Mode + "", AuraIni);
            // Old models keep the boot flag in the BootEffect field, newer ones in GeneralEffect.
            // Both land in the same key, so only one of the two in-memory values is saved for a
            // given model.
            if (IsOldModel())
            {
                AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "BootEffect", BootEffect + "", AuraIni);                
            }
            else {                
                AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "BootEffect", GeneralEffect["BootEffect"] + "", AuraIni);
            }
            // Sleep, awake and shutdown flags are saved for every model, although only
            // GL12CM_SetGeneral sends them to hardware.
            AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "SleepEffect", GeneralEffect["SleepEffect"] + "", AuraIni);
            AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "AwakeEffect", GeneralEffect["AwakeEffect"] + "", AuraIni);
            AuraCommonFunction.WritePrivateProfileString(ModelName + "AdvancedSetting", "ShutDownEffect", GeneralEffect["ShutDownEffect"] + "", AuraIni);
            
            if (ModelName == "G11")
                G11_WriteAuraIniFile(Inifile);
            else if (ModelName == "G12" || ModelName == "G21")
                G12_WriteAuraIniFile(Inifile);
            else if (ModelName == "G20" || ModelName == "G31")
                G20G31_WriteAuraIniFile(Inifile);
            else if (ModelName == "GT51")
                GT51_WriteAuraIniFile(Inifile);
            else if (ModelName == "GD30")
                GD30_WriteAuraIniFile(Inifile);
        }

        /// <summary>
        /// Records the boot flag, performance mode and zone 1 lighting mode in the
        /// Shutdown_OcBootSetting section of AuraIni as two hex strings. "value" carries a bit
        /// pattern in its last byte, and "mode" carries zone 1's mode in its last byte. For
        /// example, BootEffect 1 with OC_Mode 2 gives bits 1,1,1,0, byte 0x07, and value
        /// "0x00000007".
        /// </summary>
        public static void Shutdown_OcBootSettingIniFile()
        {
                // Four bits become the low nibble of one byte; bit 3 is always cleared here.
                BitArray bit = new BitArray(4);
                if (BootEffect == 0) //enable
                    bit[0] = false;
                else
                    bit[0] = true;

                // An OC_Mode outside 0 to 2 matches none of these blocks, leaving bits 1 and 2 at
                // the BitArray default of false, the same as silent mode.
                if (OC_Mode == 0) //Silent Mode
                {
                    bit[1] = false;
                    bit[2] = false;
                }
                if (OC_Mode == 1) //Gaming Mode
                {
                    bit[1] = true;
                    bit[2] = false;
                }
                if (OC_Mode == 2) //OC Mode
                {
                    bit[1] = true;
                    bit[2] = true;
                }

                bit[3] = false;
                // Only the last byte is set, so the hex string always begins with six zeros.
                Byte[] arr = new byte[4];
                arr[3] = ConvertToByte(bit);                
                AuraCommonFunction.WritePrivateProfileString("Shutdown_OcBootSetting", "IsSupported", "1", AuraIni);
                // BitConverter.ToString gives dash-separated hex pairs such as "00-00-00-07";
                // removing the dashes and adding "0x" gives "0x00000007".
                AuraCommonFunction.WritePrivateProfileString("Shutdown_OcBootSetting", "value", "0x" + BitConverter.ToString(arr).Replace("-", ""), AuraIni);

                // The first byte is fixed at 1 for zone 1. The last byte starts as 0x04, the value
                // the BIOS senders log as PowerOff, and stays 0x04 when zone 1 is off or has none
                // of the checked effects.
                Byte[] mode = new byte[] { 1, 0, 0, 0x04 };

                // Only zone 1 is checked, whatever the model; the other zones do not affect this
                // record.
                if (AuraEffectUserDefineList[0].Power == 1)
                {
                    if (AuraEffectUserDefineList[0].StaticEffect == 1)
                        mode[3] = 0x00;
                    else if (AuraEffectUserDefineList[0].PulseEffect == 1)
                        mode[3] = 0x01;
                    else if (AuraEffectUserDefineList[0].WaveEffect == 1)
                    {
                        // A wave with neither up nor down set also keeps 0x04. For example, power
                        // on with WaveEffectUp gives "0x01000007".
                        if (AuraEffectUserDefineList[0].WaveEffectUp == 1)
                        {
                            mode[3] = 0x07;
                        }
                        else if (AuraEffectUserDefineList[0].WaveEffectDown == 1)
                        {
                            mode[3] = 0x08;
                        }
                    }
                }
                AuraCommonFunction.WritePrivateProfileString("Shutdown_OcBootSetting", "mode", "0x" + BitConverter.ToString(mode).Replace("-", ""), AuraIni);
                
        }

        /// <summary>
        /// Applies a zone's tune by dimming one channel. A negative tune scales red by (100 + tune)
        /// percent; a zero or positive tune scales green by (100 - tune) percent. Blue always
        /// passes through unchanged. For example, tune -20 on R 200 gives 200 * 80 / 100 = 160, and
        /// tune 30 on G 101 gives 70.7, cut to 70 by the byte cast. Alpha is never assigned, so it
        /// stays 0 from new Color().
        /// </summary>
        public static Color tuningColorValue(Color selectedColor,double tuningValue)
        {
            Color tuningColor = new Color();
            // A tune of exactly 0 takes the else branch and leaves every channel unchanged.
            if (tuningValue < 0)
            {
                // The arithmetic runs in double because tuningValue is a double; the Byte cast
                // then drops the fraction.
                tuningColor.R = (Byte)(selectedColor.R * (100 - (tuningValue * -1)) / 100);
                tuningColor.G = selectedColor.G;
                tuningColor.B = selectedColor.B;
            }
            else
            {
                tuningColor.R = selectedColor.R;
                tuningColor.G = (Byte)(selectedColor.G * (100 - tuningValue) / 100);
                tuningColor.B = selectedColor.B;
            }

            return tuningColor;
        }
        
        /// <summary>
        /// Packs up to eight bits into one byte, with bit index 0 as the least significant bit; for
        /// example, true,false,true,false gives 0x05.
        /// </summary>
        public static byte ConvertToByte(BitArray bits)
        {
            // The target holds one byte, so BitArray.CopyTo throws ArgumentException for a
            // BitArray longer than eight bits.
            byte[] bytes = new byte[1];
            bits.CopyTo(bytes, 0);
            return bytes[0];
        }


        #region Bios Event
        /// <summary>
        /// Sends G11's two zones through AsWMI device control. Zone 1 gets one tuned colour and a
        /// pulse on/off value, and zone 2 gets a brightness level. Colours are packed as {0, R, G,
        /// B} and sent big-endian, so R 0x11, G 0x22, B 0x33 becomes 0x00112233. If zone 1 is off,
        /// colour 0 is sent instead of its stored colour.
        /// </summary>
        public static void G11_SetEffectBIOS()
        {
            AuraCommonFunction.AsWMI_Open();            
            Color tuningColor = new Color();
            Logger.log_info("" , "Zone" , "1");
            // Only slot 0 of zone 1 is used; G11 has no colour cycling here.
            tuningColor = tuningColorValue(ColorDataClassList[0].zoneColor[0], ColorDataClassList[0].tune);
            if (AuraEffectUserDefineList[0].Power == 0)
                tuningColor.G = tuningColor.B = tuningColor.R =  (Byte)0x00;
            // The log line below prints this array before it is reversed, so it shows the bytes in
            // the order of the sent value.
            byte[] arrColor = new byte[] { 0, tuningColor.R, tuningColor.G, tuningColor.B };
            Logger.log_info("Registry:0x" + BitConverter.ToString(arrColor).Replace("-", ""), "Color", "DEVS:0xC00C0000");
            // On little-endian machines, the array is reversed so ToUInt32 reads arr[0] as the
            // most significant byte. Every command builder in this class repeats this step.
            if (BitConverter.IsLittleEndian)
                Array.Reverse(arrColor);
            UInt32 uiValue = BitConverter.ToUInt32(arrColor, 0);
            // When pulse is on, it is written as 0 before the colour write and set back to 1 after
            // the brightness write.
            if (AuraEffectUserDefineList[0].PulseEffect == 1)
                AuraCommonFunction.AsWMI_DeviceControl(0xC0100000, 0);
            AuraCommonFunction.AsWMI_DeviceControl(0xC00C0000, uiValue);

            Logger.log_info("", "Zone", "2");
            // Zone 2 off sends brightness 0; otherwise the stored level is sent.
            if (AuraEffectUserDefineList[1].Power == 0)
            {
                Logger.log_info("Registry:0x00000000", "Brightness", "DEVS:0xC0007000");
                AuraCommonFunction.AsWMI_DeviceControl(0xC0007000, 0x00);
            }                
            else
            {
                Logger.log_info("Registry:0x0000000" + ColorDataClassList[1].BrightnessLevel, "Brightness", "DEVS:0xC0007000");
                AuraCommonFunction.AsWMI_DeviceControl(0xC0007000, Convert.ToUInt32(ColorDataClassList[1].BrightnessLevel));
            }               
            // This final pulse write comes after zone 2, so pulse ends matching zone 1's
            // PulseEffect flag.
            if (AuraEffectUserDefineList[0].PulseEffect == 1)
            {
                Logger.log_info("Registry:0x00000001", "Pulse", "DEVS:0xC0100000");
                AuraCommonFunction.AsWMI_DeviceControl(0xC0100000, 1);
            }
            else
            {
                Logger.log_info("Registry:0x00000000", "Pulse", "DEVS:0xC0100000");
                AuraCommonFunction.AsWMI_DeviceControl(0xC0100000, 0);
            }
        }

        /// <summary>
        /// Sends G20/G31 zone state in three stages. First comes one boot-flag write. Then, for
        /// each of zones 1 to 3, either a power-off command or its colours, cycle count and timing,
        /// pulse and wave speed. Last, a mode command goes to each powered zone. Zone 3 is sent
        /// twice: once with zone byte 3 or address 0xC00E0002, and again with zone byte 4 or
        /// address 0xC00E0003. Each value is a four-byte array read big-endian; for example, {2, 0,
        /// 0, 0x04} becomes 0x02000004.
        /// </summary>
        public static void G20G31_SetEffectBIOS()
        {
            // Index 3 is not a zone of its own here; it is the second address to which zone 3's
            // colours are copied.
            UInt32[] DEVS_Zone = new UInt32[] { 0xC00C0000, 0xC00E0000, 0xC00E0002 , 0xC00E0003}; //G20/G31 Zone3 change to 0xC00E0003            
            AuraCommonFunction.AsWMI_Open();
            //OC_Mode
            Byte[] OC_Mode = new byte[4];
            // Only bit 0 depends on BootEffect, and bit 3 is set for G31 alone. For example,
            // BootEffect 1 on a G31 gives bits 1,0,0,1, or byte 0x09, while BootEffect 0 on a G20
            // gives 0x00.
            BitArray bits = new BitArray(4);
            if (BootEffect == 0) //enable
                bits[0] = false;
            else
                bits[0] = true;
            // Bits 1 and 2 are always cleared here, so OC_Mode is not sent for G20 or G31.
            bits[1] = false;            
            bits[2] = false;
            if (ModelName == "G31")
                bits[3] = true;
            else
                bits[3] = false;            
            OC_Mode[3] = ConvertToByte(bits);
            Logger.log_info("Registry:0x" + BitConverter.ToString(OC_Mode).Replace("-", ""), "OC_Boot", "DEVS:0xC0100001");
            if (BitConverter.IsLittleEndian)
                Array.Reverse(OC_Mode);
            UInt32 uiValue_OC = BitConverter.ToUInt32(OC_Mode, 0);
            AuraCommonFunction.WMI_DeviceControl(0xC0100001, uiValue_OC);

            // Only zones 1 to 3 are handled; zone 4 is switched separately by G31_Zone4BIOS when
            // SetBIOS_and_Logfile takes the G30 case.
            for (int i = 0; i < 3; i++)
            {
                Logger.log_info("", "Zone", ""+(i+1));
                // A zone with Power 0 gets only the power-off command and skips colours, timing
                // and effects. The mode stage below skips it as well.
                if (AuraEffectUserDefineList[i].Power == 0)
                {
                    // The zone number sits in the first byte, so zone 1 off sends 0x01000004.
                    Byte[] Power = new byte[] {(byte)(i+1), 0, 0, 0x04 };

                    Logger.log_info("Registry:0x" + BitConverter.ToString(Power).Replace("-", ""), "PowerOff", "DEVS:0xC0100002");
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(Power);
                    UInt32 uiValue_Power = BitConverter.ToUInt32(Power, 0);
                    AuraCommonFunction.WMI_DeviceControl(0xC0100002, uiValue_Power);

                    //G20/G31 Zone3 change to 0xC00E0003
                    if(i == 2)
                    {
                        // Zone 3's power-off is repeated with zone byte 4, matching the second
                        // address used for its colours.
                        Byte[] Power1 = new byte[] { 0x04, 0, 0, 0x04 };
                        Logger.log_info("Registry:0x" + BitConverter.ToString(Power1).Replace("-", ""), "PowerOff", "DEVS:0xC0100002");
                        if (BitConverter.IsLittleEndian)
                            Array.Reverse(Power1);
                        UInt32 uiValue_Power1 = BitConverter.ToUInt32(Power1, 0);
                        AuraCommonFunction.WMI_DeviceControl(0xC0100002, uiValue_Power1);
                    }                    
                }
                else
                {                    
                    // Casting to Byte keeps only the low 8 bits of sec.
                    Byte sec = (Byte)ColorDataClassList[i].sec;                    
                    for (int j = 0; j < 10; j++)
                    {                        
                        // Only the first colorCount slots are sent. With colorCount 3, slots 1 to
                        // 3 go out and 4 to 10 are skipped; with 0, no colour is sent.
                        if (j + 1 <= ColorDataClassList[i].colorCount)
                        {
                            Color tuningColor = new Color();
                            tuningColor = tuningColorValue(ColorDataClassList[i].zoneColor[j], ColorDataClassList[i].tune);
                            // The slot number comes first, then the tuned RGB. For example, slot 2
                            // with R 0xFF, G 0, B 0x80 becomes 0x02FF0080.
                            Byte[] data = new byte[] { (byte)(j+1), tuningColor.R, tuningColor.G, tuningColor.B };
                            // arr2 is the zone address turned into big-endian bytes; it is used
                            // only to format the log line.
                            byte[] arr2 = BitConverter.GetBytes(DEVS_Zone[i]);
                            if (BitConverter.IsLittleEndian)
                                Array.Reverse(arr2);

                            Logger.log_info("Registry:0x" + BitConverter.ToString(data).Replace("-", ""), "Color" + (j + 1), "DEVS:0x" + BitConverter.ToString(arr2).Replace("-", ""));
                            if (BitConverter.IsLittleEndian)
                                Array.Reverse(data);                            
                            UInt32 uiValue = BitConverter.ToUInt32(data, 0);                                                       
                            // Each slot is a separate device call, so a zone with ten colours
                            // makes ten calls here.
                            AuraCommonFunction.WMI_DeviceControl(DEVS_Zone[i], uiValue);
                            //G20/G31 Zone3 change to 0xC00E0003
                            if (i == 2)
                            {
                                // The same slot byte and colour are sent again to the second
                                // address, so both addresses receive identical values for zone 3.
                                Byte[] data1 = new byte[] { (byte)(j + 1), tuningColor.R, tuningColor.G, tuningColor.B };
                                byte[] arr3 = BitConverter.GetBytes(DEVS_Zone[3]);
                                if (BitConverter.IsLittleEndian)
                                    Array.Reverse(arr3);
                                Logger.log_info("Registry:0x" + BitConverter.ToString(data1).Replace("-", ""), "Color" + (j + 1), "DEVS:0x" + BitConverter.ToString(arr3).Replace("-", ""));
                                if (BitConverter.IsLittleEndian)
                                    Array.Reverse(data1);                                 
                                arr3 = BitConverter.GetBytes(DEVS_Zone[3]);
                                UInt32 uiValue1 = BitConverter.ToUInt32(data1, 0);         
                                AuraCommonFunction.WMI_DeviceControl(DEVS_Zone[3], uiValue1);
                            }
                        }
                    }
                    // Count and seconds for every zone go to one shared address, told apart by the
                    // zone byte. For example, zone 1 with 3 colours and sec 5 sends 0x01030005.
                    Byte count = (Byte)ColorDataClassList[i].colorCount;
                    Byte[] sec_array = new byte[] { (byte)(i + 1), count, 0, sec };                    
                    Logger.log_info("Registry:0x" + BitConverter.ToString(sec_array).Replace("-", ""), "Sec", "DEVS:0xC0E00000");
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(sec_array);                    
                    UInt32 uiValue_sec = BitConverter.ToUInt32(sec_array, 0);
                    AuraCommonFunction.WMI_DeviceControl(0xC0E00000, uiValue_sec);
                    //G20/G31 Zone3 change to 0xC00E0003
                    if (i == 2)
                    {
                        // The zone 3 timing is repeated with zone byte 4, as with its power-off
                        // and colours.
                        Byte[] sec_array1 = new byte[] { (byte)(0x04), count, 0, sec };
                        Logger.log_info("Registry:0x" + BitConverter.ToString(sec_array1).Replace("-", ""), "Sec", "DEVS:0xC0E00000");
                        if (BitConverter.IsLittleEndian)
                            Array.Reverse(sec_array1);                             
                        UInt32 uiValue_sec1 = BitConverter.ToUInt32(sec_array1, 0);
                        AuraCommonFunction.WMI_DeviceControl(0xC0E00000, uiValue_sec1);
                    }                        

                    // Pulse speed goes in the second byte: slow gives 0x02, fast 0x01, and neither
                    // leaves 0. The last byte is fixed at 0x01, so zone 2 slow sends 0x02020001.
                    if (AuraEffectUserDefineList[i].PulseEffect == 1)
                    {
                        byte acMode = 0;
                        if (AuraEffectUserDefineList[i].PulseEffectSlow == 1)
                            acMode = 0x02;
                        else if (AuraEffectUserDefineList[i].PulseEffectFast == 1)
                            acMode = 0x01;
                        Byte[] Power_array = new byte[] { (byte)(i + 1), acMode, 0, 0x01 };
                        Logger.log_info("Registry:0x" + BitConverter.ToString(Power_array).Replace("-", ""), "PulseEffect", "DEVS:0xC0100000");
                        if (BitConverter.IsLittleEndian)
                            Array.Reverse(Power_array);                         
                        UInt32 uiValue_Power = BitConverter.ToUInt32(Power_array, 0);
                        AuraCommonFunction.WMI_DeviceControl(0xC0100000, uiValue_Power);
                        //G20/G31 Zone3 change to 0xC00E0003
                        if (i == 2)
                        {
                            Byte[] Power_array1 = new byte[] { (byte)(0x04), acMode, 0, 0x01 };
                            Logger.log_info("Registry:0x" + BitConverter.ToString(Power_array1).Replace("-", ""), "PulseEffect", "DEVS:0xC0100000");
                            if (BitConverter.IsLittleEndian)
                                Array.Reverse(Power_array1);                             
                            UInt32 uiValue_Power1 = BitConverter.ToUInt32(Power_array1, 0);
                            AuraCommonFunction.WMI_DeviceControl(0xC0100000, uiValue_Power1);
                        }
                    }
                    // Wave speed is sent only for zones 1 and 2 and sits in the last byte; for
                    // example, zone 1 fast sends 0x01000001.
                    if (i == 0 || i == 1)
                    {
                        if (AuraEffectUserDefineList[i].WaveEffect == 1)
                        {
                            byte acMode = 0;
                            if (AuraEffectUserDefineList[i].WaveEffectSlow == 1)
                                acMode = 0x02;
                            else if (AuraEffectUserDefineList[i].WaveEffectFast == 1)
                                acMode = 0x01;
                            Byte[] Power_array = new byte[] { (byte)(i + 1), 0, 0, acMode };
                            Logger.log_info("Registry:0x" + BitConverter.ToString(Power_array).Replace("-", ""), "WaveEffect", "DEVS:0xC0100003");
                            if (BitConverter.IsLittleEndian)
                                Array.Reverse(Power_array);                            
                            UInt32 uiValue_Power = BitConverter.ToUInt32(Power_array, 0);
                            AuraCommonFunction.WMI_DeviceControl(0xC0100003, uiValue_Power);
                        }
                    }
                }
            }

            // Modes are sent only after every colour and timing write, in a separate loop over
            // powered zones. The last byte starts at 0x0D and becomes 0x00 for static or 0x01 for
            // pulse; for zones 1 and 2 it becomes 0x07 or 0x08 for wave up or down. Any other
            // effect keeps 0x0D.
            for (int i = 0; i < 3; i++)
            {
                if (AuraEffectUserDefineList[i].Power == 1)
                {
                    Byte[] Mode_array = new byte[] { (byte)(i + 1), 0, 0, 0x0D };
                    if (AuraEffectUserDefineList[i].StaticEffect == 1)
                        Mode_array[3] = 0x00;
                    else if (AuraEffectUserDefineList[i].PulseEffect == 1)
                        Mode_array[3] = 0x01;                    
                    else if (i == 0 || i == 1)
                    {                        
                        if (AuraEffectUserDefineList[i].WaveEffect == 1)
                        {
                            if (AuraEffectUserDefineList[i].WaveEffectUp == 1)
                            {
                                Mode_array[3] = 0x07;
                            }
                            else if (AuraEffectUserDefineList[i].WaveEffectDown == 1)
                            {
                                Mode_array[3] = 0x08;
                            }
                        }
                    }
                    Logger.log_info("Registry:0x" + BitConverter.ToString(Mode_array).Replace("-", ""), "Mode", "DEVS:0xC0100002");
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(Mode_array);                         
                    UInt32 uiValue_Mode = BitConverter.ToUInt32(Mode_array, 0);
                    AuraCommonFunction.WMI_DeviceControl(0xC0100002, uiValue_Mode);

                    //G20/G31 Zone3 change to 0xC00E0003
                    if (i == 2)
                    {                        
                        // Zone 3 can only reach static, pulse or 0x0D in the checks above, so this
                        // second mode command always carries the same last byte as zone 3's.
                        Byte[] Mode_array1 = new byte[] { 0x04, 0, 0, 0x0D };
                        if (AuraEffectUserDefineList[i].StaticEffect == 1)
                            Mode_array1[3] = 0x00;
                        else if (AuraEffectUserDefineList[i].PulseEffect == 1)
                            Mode_array1[3] = 0x01;
                        Logger.log_info("Registry:0x" +BitConverter.ToString(Mode_array1).Replace("-", ""), "Mode", "DEVS:0xC0100002");
                        if (BitConverter.IsLittleEndian)
                            Array.Reverse(Mode_array1);
                        UInt32 uiValue_Mode1 = BitConverter.ToUInt32(Mode_array1, 0);
                        AuraCommonFunction.WMI_DeviceControl(0xC0100002, uiValue_Mode1);
                    }
                }
            }

        }


        /// <summary>
        /// Switches zone 4 on or off with one value at 0xC0006000: 1 when Power is 1, otherwise 0.
        /// The 10 ms sleep runs just before the write. SetBIOS_and_Logfile calls this right after
        /// G20G31_SetEffectBIOS.
        /// </summary>
        public static void G31_Zone4BIOS()
        {
            int delay = 10;
            AuraCommonFunction.AsWMI_Open();
            Byte[] array = new byte[4];

            // Any Power other than 1, not just 0, turns zone 4 off.
            if (AuraEffectUserDefineList[3].Power == 1)
                array[3] = 0x01;
            else
                array[3] = 0x00;
            Logger.log_info("Registry:0x" + BitConverter.ToString(array).Replace("-", ""), "Zone4LED", "DEVS:0xC0006000");
            if (BitConverter.IsLittleEndian)
                Array.Reverse(array);
            UInt32 uiValue = BitConverter.ToUInt32(array, 0);
            Thread.Sleep(delay);
            AuraCommonFunction.WMI_DeviceControl(0xC0006000, uiValue);

        }

        /// <summary>
        /// Sends four GT51 zones in the same three stages as G20G31_SetEffectBIOS: a boot and
        /// performance-mode byte, then each zone's power-off or colours, timing, pulse and wave,
        /// then a mode command for each powered zone. Zone 3 colours are also written to
        /// 0xC00E0002, and its wave speed always uses zone byte 3.
        /// </summary>
        public static void GT51_SetEffectBIOS()
        {
            AuraCommonFunction.AsWMI_Open();
            //OC_Mode
            Byte[] OC_Mode = new byte[4];
            BitArray bits = new BitArray(4);

            if (BootEffect == 0) //enable
                bits[0] = false;
            else
                bits[0] = true;
            // Bit 3 is always set for GT51, so BootEffect 0 with gaming mode gives bits 0,1,0,1,
            // or byte 0x0A. An OC_Mode outside 0 to 2 matches no case and leaves bits 1 and 2
            // false.
            switch (AuraHelper.OC_Mode)
            {
                case 0: //silent
                    bits[1] = false;
                    bits[2] = false;
                    break;
                case 1: //gaming
                    bits[1] = true;
                    bits[2] = false;
                    break;
                case 2: //OC
                    bits[1] = true;
                    bits[2] = true;
                    break;
            }
            bits[3] = true;
            OC_Mode[3] = ConvertToByte(bits);
            Logger.log_info("Registry:0x" + BitConverter.ToString(OC_Mode).Replace("-", ""), "OC_Boot", "DEVS:0xC0100001");
            if (BitConverter.IsLittleEndian)
                Array.Reverse(OC_Mode);
            UInt32 uiValue_OC = BitConverter.ToUInt32(OC_Mode, 0);
            AuraCommonFunction.WMI_DeviceControl(0xC0100001, uiValue_OC);

            // Index i holds the address for zone i + 1; zone 3 uses index 2 and is repeated to
            // 0xC00E0002 in the colour loop.
            UInt32[] DEVS_Zone = new UInt32[] { 0xC00C0000, 0xC00D0000, 0xC00E0000 ,0xC00E0001};
            for (int i = 0; i < 4; i++)
            {
                Logger.log_info("", "Zone" , "" + (i+1));
                if (AuraEffectUserDefineList[i].Power == 0)
                {
                    // Power-off uses the same shared address and 0x04 last byte as the G20/G31
                    // sender; for example, zone 4 off sends 0x04000004.
                    Byte[] Power = new byte[] { (byte)(i + 1), 0, 0, 0x04 };
                    Logger.log_info("Registry:0x" + BitConverter.ToString(Power).Replace("-", ""), "PowerOff", "DEVS:0xC0100002");
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(Power);                         
                    UInt32 uiValue_Power = BitConverter.ToUInt32(Power, 0);
                    AuraCommonFunction.WMI_DeviceControl(0xC0100002, uiValue_Power);
                }
                else
                {                    
                    for (int j = 0; j < 10; j++)
                    {                        
                        // As in the other senders, only the first colorCount of the ten slots are
                        // sent.
                        if (j+1 <= ColorDataClassList[i].colorCount)
                        {
                            Color tuningColor = new Color();
                            tuningColor = tuningColorValue(ColorDataClassList[i].zoneColor[j], ColorDataClassList[i].tune); 
                            Byte[] data = new byte[] { (byte)(j+1), tuningColor.R, tuningColor.G, tuningColor.B };
                            byte[] arr2 = BitConverter.GetBytes(DEVS_Zone[i]);
                            // For zone 3, an extra log line names the second address; the value
                            // sent there is the same uiValue as for the first.
                            if(i == 2)
                            Logger.log_info("Registry:0x" + BitConverter.ToString(data).Replace("-", ""), "Color" + (j + 1), "DEVS:0xC00E0002");

                            if (BitConverter.IsLittleEndian)
                                Array.Reverse(arr2);                            
                            Logger.log_info("Registry:0x" + BitConverter.ToString(data).Replace("-", ""), "Color" + (j + 1), "DEVS:0x" + BitConverter.ToString(arr2).Replace("-", ""));
                            if (BitConverter.IsLittleEndian)
                                Array.Reverse(data);                            
                            UInt32 uiValue = BitConverter.ToUInt32(data, 0);
                            AuraCommonFunction.WMI_DeviceControl(DEVS_Zone[i], uiValue);

                            if (i == 2)
                            {
                                AuraCommonFunction.WMI_DeviceControl(0xC00E0002, uiValue);
                            }
                        }                        
                    }
                    // Count and seconds are cut to one byte each and sent with the zone byte
                    // first, so zone 4 with 2 colours and sec 10 sends 0x0402000A.
                    Byte count = (Byte)ColorDataClassList[i].colorCount;
                    Byte sec = (Byte)ColorDataClassList[i].sec;
                    Byte[] sec_array = new byte[] { (byte)(i + 1), count, 0, sec };
                    Logger.log_info("Registry:0x" + BitConverter.ToString(sec_array).Replace("-", ""), "Sec", "DEVS:0xC0E00000");
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(sec_array);                    
                    UInt32 uiValue_sec = BitConverter.ToUInt32(sec_array, 0);
                    AuraCommonFunction.WMI_DeviceControl(0xC0E00000, uiValue_sec);

                    if (AuraEffectUserDefineList[i].PulseEffect == 1)
                    {
                        byte acMode = 0;
                        if (AuraEffectUserDefineList[i].PulseEffectSlow == 1)
                            acMode = 0x02;
                        else if (AuraEffectUserDefineList[i].PulseEffectFast == 1)
                            acMode = 0x01;
                        // Same layout as the G20/G31 pulse command, with the zone byte first and
                        // 0x01 last.
                        Byte[] Power_array = new byte[] { (byte)(i + 1), acMode, 0, 0x01 };
                        Logger.log_info("Registry:0x" + BitConverter.ToString(Power_array).Replace("-", ""), "PulseEffect", "DEVS:0xC0100000");
                        if (BitConverter.IsLittleEndian)
                            Array.Reverse(Power_array);                         
                        UInt32 uiValue_Power = BitConverter.ToUInt32(Power_array, 0);
                        AuraCommonFunction.WMI_DeviceControl(0xC0100000, uiValue_Power);
                    }
                    // Wave speed is sent for zone 3 only, and the zone byte is the literal 0x03,
                    // which equals i + 1 here.
                    if (i == 2 && AuraEffectUserDefineList[2].WaveEffect == 1)
                    {
                        byte acMode = 0;
                        if (AuraEffectUserDefineList[i].WaveEffectSlow == 1)
                            acMode = 0x02;
                        else if (AuraEffectUserDefineList[i].WaveEffectFast == 1)
                            acMode = 0x01;
                        Byte[] Power_array = new byte[] { 0x03, 0, 0, acMode };
                        Logger.log_info("Registry:0x" + BitConverter.ToString(Power_array).Replace("-", ""), "WaveEffect", "DEVS:0xC0100003");
                        if (BitConverter.IsLittleEndian)
                            Array.Reverse(Power_array);                         
                        UInt32 uiValue_Power = BitConverter.ToUInt32(Power_array, 0);
                        AuraCommonFunction.WMI_DeviceControl(0xC0100003, uiValue_Power);
                    }
                }
            }
            // For zone 3 with wave on, WaveEffectTwoUp, WaveEffectTwoDown, WaveEffectUp and
            // WaveEffectDown are tested in that order, giving 0x05, 0x06, 0x07 or 0x08. If none is
            // set, the mode keeps 0x0D. The other zones only get 0x00, 0x01 or 0x0D.
            for (int i = 0; i < 4; i++)
            {
                if (AuraEffectUserDefineList[i].Power == 1)
                {
                    Byte[] Mode_array = new byte[] { (byte)(i + 1), 0, 0, 0x0D };
                    if (AuraEffectUserDefineList[i].StaticEffect == 1)
                        Mode_array[3] = 0x00;
                    else if (AuraEffectUserDefineList[i].PulseEffect == 1)
                        Mode_array[3] = 0x01;
                    else if (i == 2)
                    {
                        if (AuraEffectUserDefineList[i].WaveEffect == 1)
                        {
                            if (AuraEffectUserDefineList[2].WaveEffectTwoUp == 1)
                            {
                                Mode_array[3] = 0x05;
                            }
                            else if (AuraEffectUserDefineList[2].WaveEffectTwoDown == 1)
                            {
                                Mode_array[3] = 0x06;
                            }
                            else if (AuraEffectUserDefineList[2].WaveEffectUp == 1)
                            {
                                Mode_array[3] = 0x07;
                            }
                            else if (AuraEffectUserDefineList[2].WaveEffectDown == 1)
                            {
                                Mode_array[3] = 0x08;
                            }
                        }
                    }
                    Logger.log_info("Registry:0x" + BitConverter.ToString(Mode_array).Replace("-", ""), "Mode", "DEVS:0xC0100002");
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(Mode_array);                         
                    UInt32 uiValue_Mode = BitConverter.ToUInt32(Mode_array, 0);
                    AuraCommonFunction.WMI_DeviceControl(0xC0100002, uiValue_Mode);
                }
            }
        }

        /// <summary>
        /// Sends GD30's single lighting zone from list entry 0. Every command uses zone byte 2, and
        /// colours go to address 0xC00D0000. The order matches the other senders: boot byte, then
        /// power-off or colours, timing, pulse speed and mode. Unlike the G20/G31 and GT51 senders,
        /// the mode command sits inside the powered branch, so a powered-off zone gets only the
        /// power-off write.
        /// </summary>
        public static void GD30_SetEffectBIOS()
        {
            UInt32 DEVS_Zone = 0xC00D0000;
            AuraCommonFunction.AsWMI_Open();
            //OC_Mode
            Byte[] OC_Mode = new byte[4];
            BitArray bits = new BitArray(4);
            // Only bit 0 can be set here, so the boot byte is 0x01 or 0x00, and OC_Mode is not
            // sent.
            if (BootEffect == 0) //enable
                bits[0] = false;
            else
                bits[0] = true;
            bits[1] = false;
            bits[2] = false;
            bits[3] = false;
            
            OC_Mode[3] = ConvertToByte(bits);
            Logger.log_info("Registry:0x" + BitConverter.ToString(OC_Mode).Replace("-", ""), "OC_Boot", "DEVS:0xC0100001");
            if (BitConverter.IsLittleEndian)
                Array.Reverse(OC_Mode);
            UInt32 uiValue_OC = BitConverter.ToUInt32(OC_Mode, 0);
            AuraCommonFunction.WMI_DeviceControl(0xC0100001, uiValue_OC);

            Logger.log_info("", "Zone", "1");
            // Zone byte 2 is used even though the data comes from list entry 0, so power-off sends
            // 0x02000004.
            if (AuraEffectUserDefineList[0].Power == 0)
            {
                Byte[] Power = new byte[] { (byte)(2), 0, 0, 0x04 };
                Logger.log_info("Registry:0x" + BitConverter.ToString(Power).Replace("-", ""), "PowerOff", "DEVS:0xC0100002");
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(Power);                
                UInt32 uiValue_Power = BitConverter.ToUInt32(Power, 0);
                AuraCommonFunction.WMI_DeviceControl(0xC0100002, uiValue_Power);
            }
            else
            {
                for (int j = 0; j < 10; j++)
                {
                    if (j + 1 <= ColorDataClassList[0].colorCount)
                    {
                        Color tuningColor = new Color();
                        tuningColor = tuningColorValue(ColorDataClassList[0].zoneColor[j], ColorDataClassList[0].tune);
                        // Each slot goes out as its slot number followed by the tuned RGB; for
                        // example, slot 1 with R 0x10, G 0x20, B 0x30 becomes 0x01102030.
                        Byte[] data = new byte[] { (byte)(j + 1), tuningColor.R, tuningColor.G, tuningColor.B };
                        byte[] arr2 = BitConverter.GetBytes(DEVS_Zone);
                        if (BitConverter.IsLittleEndian)
                            Array.Reverse(arr2);
                        Logger.log_info("Registry:0x" + BitConverter.ToString(data).Replace("-", ""), "Color" + (j + 1), "DEVS:0x" + BitConverter.ToString(arr2).Replace("-", ""));
                        if (BitConverter.IsLittleEndian)
                            Array.Reverse(data);                         
                        UInt32 uiValue = BitConverter.ToUInt32(data, 0);
                        AuraCommonFunction.WMI_DeviceControl(DEVS_Zone, uiValue);
                    }
                }

                Byte count = (Byte)ColorDataClassList[0].colorCount;
                Byte sec = (Byte)ColorDataClassList[0].sec;
                // Zone byte 2 again; 4 colours with sec 3 send 0x02040003.
                Byte[] sec_array = new byte[] { (byte)(2), count, 0, sec };
                Logger.log_info("Registry:0x" + BitConverter.ToString(sec_array).Replace("-", ""), "Sec", "DEVS:0xC0E00000");
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(sec_array);                
                UInt32 uiValue_sec = BitConverter.ToUInt32(sec_array, 0);
                AuraCommonFunction.WMI_DeviceControl(0xC0E00000, uiValue_sec);

                if (AuraEffectUserDefineList[0].PulseEffect == 1)
                {
                    byte acMode = 0;
                    if (AuraEffectUserDefineList[0].PulseEffectSlow == 1)
                        acMode = 0x02;
                    else if (AuraEffectUserDefineList[0].PulseEffectFast == 1)
                        acMode = 0x01;
                    // A slow pulse sends 0x02020001; with neither slow nor fast set, the second
                    // byte stays 0.
                    Byte[] Power_array = new byte[] { (byte)(2), acMode, 0, 0x01 };
                    Logger.log_info("Registry:0x" + BitConverter.ToString(Power_array).Replace("-", ""), "PulseEffect", "DEVS:0xC0100000");
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(Power_array);                    
                    UInt32 uiValue_Power = BitConverter.ToUInt32(Power_array, 0);
                    AuraCommonFunction.WMI_DeviceControl(0xC0100000, uiValue_Power);
                }
                // Without static or pulse, the last byte stays 0x0D, because GD30 has no wave
                // branch.
                Byte[] Mode_array = new byte[] { (byte)(2), 0, 0, 0x0D };
                if (AuraEffectUserDefineList[0].StaticEffect == 1)
                    Mode_array[3] = 0x00;
                else if (AuraEffectUserDefineList[0].PulseEffect == 1)
                    Mode_array[3] = 0x01;
                Logger.log_info("Registry:0x" + BitConverter.ToString(Mode_array).Replace("-", ""), "Mode", "DEVS:0xC0100002");
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(Mode_array);                
                UInt32 uiValue_Mode = BitConverter.ToUInt32(Mode_array, 0);
                AuraCommonFunction.WMI_DeviceControl(0xC0100002, uiValue_Mode);
            }
        }

        /// <summary>
        /// Logs a header line with ModelName, then sends the in-memory state to hardware through
        /// the method set for SupportMachine. GT51 and G30 also write the shutdown record to
        /// AuraIni, and G30 adds the zone 4 switch. G12 sends nothing, and a value with no case
        /// stops after the header.
        /// </summary>
        public static void SetBIOS_and_Logfile()
        {
            Logger.log_info("", "::::::::::" + ModelName + "::::::::::","");
            switch (SupportMachine)
            {
                case (UInt32)AuraMainPage.MachineList.G11:
                    G11_SetEffectBIOS();
                    break;
                case (UInt32)AuraMainPage.MachineList.GT51:
                    GT51_SetEffectBIOS();
                    Shutdown_OcBootSettingIniFile();
                    break;
                // Inside G20G31_SetEffectBIOS, bit 3 of the boot byte depends on ModelName being
                // "G31", not on SupportMachine.
                case (UInt32)AuraMainPage.MachineList.G30:
                    G20G31_SetEffectBIOS();
                    G31_Zone4BIOS();
                    Shutdown_OcBootSettingIniFile();
                    break;
                case (UInt32)AuraMainPage.MachineList.G20G31:
                    G20G31_SetEffectBIOS();
                    break;
                case (UInt32)AuraMainPage.MachineList.GD30:
                    GD30_SetEffectBIOS();
                    break;
                // GL12CP only has an on/off write here; GL12CP_GetEffectBIOS, the read side, is
                // public and called from elsewhere.
                case (UInt32)AuraMainPage.MachineList.GL12CP:
                    GL12CP_SetEffectBIOS();
                    break;
                case (UInt32)AuraMainPage.MachineList.G12:
                    break;
                // GL12CM always sends the general flags first. IsSynPage 1 then uses the lighting
                // service, which itself falls back to GL12CM_SetEffectBIOS when zone 1's Effect is
                // Breath or higher.
                case (UInt32)AuraMainPage.MachineList.GL12CM:
                    GL12CM_SetGeneral();
                    if (AuraHelper.IsSynPage == 1)
                        GL12CM_SetEffectService();
                    else
                        GL12CM_SetEffectBIOS();
                    break;
            }
        }
        #endregion

        #region GL12CP
        /// <summary>
        /// Reads the light state from device 0x120089 and maps the low 16 bits to zone 1's Power: 0
        /// is PowerOff, 1 is PowerOn, and 2 is PowerBreath. For example, a result of 0x00010002
        /// gives 2 and PowerBreath. Any other low value leaves Power unchanged. uResult starts at
        /// 0, so if the call leaves it untouched, Power becomes PowerOff.
        /// </summary>
        public static void GL12CP_GetEffectBIOS()
        {
            UInt32 uResult = 0;
            AuraCommonFunction.AsWMI_Open();
            AuraCommonFunction.AsWMI_NB_GetDeviceStatus(0x120089, ref uResult);

            // % 0x10000 keeps the low 16 bits and drops the upper half of the status word.
            switch (uResult % 0x10000)
            {
                case 0x00:
                    AuraHelper.AuraEffectUserDefineList[0].Power = (int)AuraMainPage.PowerSet.PowerOff;
                    break;
                case 0x01:
                    AuraHelper.AuraEffectUserDefineList[0].Power = (int)AuraMainPage.PowerSet.PowerOn;
                    break;
                case 0x02:
                    AuraHelper.AuraEffectUserDefineList[0].Power = (int)AuraMainPage.PowerSet.PowerBreath;
                    break;
            }
        }

        /// <summary>
        /// Writes 0 to device 0x120089 for PowerOff and 1 for PowerOn. Any other Power value, such
        /// as PowerBreath, sends nothing.
        /// </summary>
        private static void GL12CP_SetEffectBIOS()
        {
            AuraCommonFunction.AsWMI_Open();
            if (AuraHelper.AuraEffectUserDefineList[0].Power == (int)AuraMainPage.PowerSet.PowerOff)
            {
                AuraCommonFunction.WMI_NB_DeviceControl(0x120089, 0);
            }
            else if (AuraHelper.AuraEffectUserDefineList[0].Power == (int)AuraMainPage.PowerSet.PowerOn)
            {
                AuraCommonFunction.WMI_NB_DeviceControl(0x120089, 1);
            }
        }
        #endregion

        #region GL12CM
        /// <summary>
        /// Builds two HID command values from the global flags and sends them with
        /// SetGeneralEffect. Boot, awake, sleep and shutdown flags equal to 1 set bits 1, 3, 5 and
        /// 7 of the first value, so all four on gives 2 + 8 + 32 + 128 = 170, or 0xAA. The second
        /// value is 32 when OC_Mode is 1 and 0 otherwise.
        /// </summary>
        private static void GL12CM_SetGeneral()
        {
            BitArray cmd0Bit = new BitArray(8, false);
            BitArray cmd1Bit = new BitArray(8, false);
            int cmd0 = 0;
            int cmd1 = 0;
            // Each key is handled by name, so the dictionary's order does not affect the result; a
            // key outside the four names is ignored.
            foreach (var p in AuraHelper.GeneralEffect)
            {
                switch (p.Key)
                {
                    case "BootEffect":
                        if (p.Value == 1) 
                            cmd0Bit[1] = true;
                        break;
                    case "AwakeEffect":
                        if (p.Value == 1)
                            cmd0Bit[3] = true;
                        break;
                    case "SleepEffect":
                         if (p.Value == 1)
                            cmd0Bit[5] = true;
                        break;
                    case "ShutDownEffect":
                        if (p.Value == 1) 
                            cmd0Bit[7] = true;
                        break;
                    default:
                        break;
                }
            }
            // Each set bit i adds 2 to the power i, so with eight bits the sum stays between 0 and
            // 255.
            for (int i = 0; i < cmd0Bit.Count; i++)
            {
                if (cmd0Bit[i])
                    cmd0 += Convert.ToInt16(Math.Pow(2, i));
            }
            // HID setup runs once, guarded by initial_HID, and must come before the first
            // SetGeneralEffect call.
            if (!initial_HID)
            {
                AuraCommonFunction.InitHIDControl();
                initial_HID = true;
            }
            // The first value is sent before cmd1 is built, so the two settings go out as separate
            // calls in a fixed order.
            AuraCommonFunction.SetGeneralEffect(0xBD, 0x01, cmd0);
            cmd1Bit.SetAll(false);
            // Only bit 5 is used, so cmd1 is either 0 or 32.
            cmd1Bit[5] = (AuraHelper.OC_Mode == 1) ? true : false;
            for (int i = 0; i < cmd1Bit.Count; i++)
            {
                if (cmd1Bit[i])
                    cmd1 += Convert.ToInt16(Math.Pow(2, i));
            }
            AuraCommonFunction.SetGeneralEffect(0xBE, 0x01, cmd1);
        }

        /// <summary>
        /// Freezes the lighting service, then sends zones 1 and 2 over HID with SetEffectColor and
        /// finishes with ExecuteCmd. Each zone uses its Effect, Direction and Speed, plus its first
        /// two tuned colours. An Effect above Breath is sent once, to target 0 with speed and
        /// direction 1, and ends the loop. In that case zone 2 is skipped and ExecuteCmd gets
        /// saveService false.
        /// </summary>
        private static void GL12CM_SetEffectBIOS()
        {
            bool saveService = true;
            // Duration is passed to ExecuteCmd together with saveService after the loop ends.
            int Duration = 180;
            // The service is frozen before any HID command is sent.
            AuraMainPage.LightSvr.FreezeService();
            
            if (!initial_HID)
            {
                AuraCommonFunction.InitHIDControl();
                initial_HID = true;
            }
            // Two zones, matching the two zones G12_WriteAuraIniFile saves for G12 and G21.
            for (int ir = 0; ir < 2; ir++)
            {
                // Effect and Direction come from INIToServiceID, so they reflect the flags at the
                // last load, not later changes to the flags alone.
                int efmd = AuraHelper.AuraEffectUserDefineList[ir].Effect;
                int mcl1 = 0;
                int mcl2 = 0;
                int ef_direc = AuraHelper.AuraEffectUserDefineList[ir].Direction;
                // The stored speed is halved with integer division and then raised by 2: 0 gives
                // 2, 5 gives 4, and 8 gives 6.
                int ef_speed = AuraHelper.AuraEffectUserDefineList[ir].Speed;

                //duration
                ef_speed = ef_speed / 2 + 2;
                //RGB2BGR
                Color getcolor = new Color();
                // Colours are packed as {0, B, G, R} and read big-endian, so R 0x11, G 0x22, B
                // 0x33 becomes 0x00332211, the reverse channel order of the BIOS senders.
                getcolor = AuraHelper.tuningColorValue(AuraHelper.ColorDataClassList[ir].zoneColor[0], AuraHelper.ColorDataClassList[ir].tune);
                byte[] arr;
                arr = new byte[] { 00, getcolor.B, getcolor.G, getcolor.R };
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(arr);
                mcl1 = Convert.ToInt32(BitConverter.ToUInt32(arr, 0));

                // The second slot is computed for every zone, but only G21's static branch sends
                // it.
                getcolor = AuraHelper.tuningColorValue(AuraHelper.ColorDataClassList[ir].zoneColor[1], AuraHelper.ColorDataClassList[ir].tune);
                arr = new byte[] { 00, getcolor.B, getcolor.G, getcolor.R };
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(arr);
                mcl2 = Convert.ToInt32(BitConverter.ToUInt32(arr, 0));

                // Effect codes above Breath go out as one command for target 0 instead of per
                // zone.
                if (efmd > (int)AuraMainPage.SvrEffectMode.Breath)
                {
                    AuraCommonFunction.SetEffectColor(efmd, mcl1, 0, 1, 1);
                    saveService = false;
                    break;
                }

                // G12 sends one command per zone, to target ir + 1. G21 spreads each zone over two
                // targets: 1 and 2 for zone 1, and 3 and 4 for zone 2. A static zone sends its
                // first and second colours to those targets; other effects send the first colour
                // to both. Any other model name sends nothing for the zone.
                switch (AuraHelper.ModelName)
                {
                    case "G12":
                        AuraCommonFunction.SetEffectColor(efmd, mcl1, ir + 1, ef_speed, ef_direc);
                        break;
                    case "G21":
                        if (AuraHelper.AuraEffectUserDefineList[ir].StaticEffect==1)
                        {
                            AuraCommonFunction.SetEffectColor(efmd, mcl1, (ir * 2) + 1, ef_speed, ef_direc);
                            AuraCommonFunction.SetEffectColor(efmd, mcl2, (ir * 2) + 2, ef_speed, ef_direc);
                        }
                        else
                        {
                            AuraCommonFunction.SetEffectColor(efmd, mcl1, (ir * 2) + 1, ef_speed, ef_direc);
                            AuraCommonFunction.SetEffectColor(efmd, mcl1, (ir * 2) + 2, ef_speed, ef_direc);
                        }
                        break;
                    default:
                        break;
                }
            }
            // saveService is false only after the early break above; otherwise it stays true.
            AuraCommonFunction.ExecuteCmd(Duration, saveService);
        }

        /// <summary>
        /// Routes zone 1 through the lighting service when its Effect is below Breath. Otherwise it
        /// sets the service to a static profile with hue 0, saturation 0 and lightness 1, freezes
        /// it, and sends the state over HID with GL12CM_SetEffectBIOS. An Effect equal to Breath
        /// takes the HID branch.
        /// </summary>
        private static void GL12CM_SetEffectService() 
        {
            
            if (AuraHelper.AuraEffectUserDefineList[0].Effect < (int)AuraMainPage.SvrEffectMode.Breath)
            {
                // Zone 1's Effect code doubles as the service profile number passed to
                // CreateProfile.
                int profile = AuraHelper.AuraEffectUserDefineList[0].Effect;
                // Speed, music index and temperature bounds are copied to the service only when it
                // lists at least one device.
                if (AuraMainPage.LightSvr.DevList.Count > 0)
                {
                    AuraMainPage.LightSvr.effect_speed = AuraHelper.AuraEffectUserDefineList[0].Speed;
                    AuraMainPage.LightSvr.music_index = AuraHelper.AuraEffectUserDefineList[0].Music_Index;
                    AuraMainPage.LightSvr.temperature_lower = AuraHelper.AuraEffectUserDefineList[0].TemperatureLowerBnd;
                    AuraMainPage.LightSvr.temperature_upper = AuraHelper.AuraEffectUserDefineList[0].TemperatureUpperBnd;
                }

                Color tcolor = AuraHelper.tuningColorValue(AuraHelper.ColorDataClassList[0].zoneColor[0], AuraHelper.ColorDataClassList[0].tune);                        
                // The alpha passed here comes from tuningColorValue, which leaves it 0. GetHue,
                // GetSaturation and GetBrightness use only R, G and B.
                System.Drawing.Color inCol = System.Drawing.Color.FromArgb(tcolor.A, tcolor.R, tcolor.G, tcolor.B);
                AuraMainPage.LightSvr.Power = AuraHelper.AuraEffectUserDefineList[0].Power;
                // GetHue returns degrees, so dividing by 360 gives a value from 0 to 1. Pure red
                // (255, 0, 0) gives hue 0, saturation 1 and brightness 0.5.
                double hue = inCol.GetHue()/360f;
                double sat = inCol.GetSaturation();
                double brightness = inCol.GetBrightness();

                // Every device gets the same colour, taken from zone 1 alone.
                foreach (var d in AuraMainPage.LightSvr.DevList)
                {
                    d.hue = hue;
                    d.lightness = brightness;
                    d.saturation = sat;
                }
                // The profile is created only after Power and every device's colour are set, so it
                // starts with the new values.
                AuraMainPage.LightSvr.CreateProfile((int)AuraMainPage.svr_profile.Profile_Burst, profile);
            }
            else
            {
                //write service value to all device instance
                foreach (var d in AuraMainPage.LightSvr.DevList)
                {
                    // Hue 0, saturation 0 and lightness 1 set every device to the same fixed
                    // colour before the service is frozen and HID takes over.
                    d.hue = 0;
                    d.lightness = 1;
                    d.saturation = 0;
                }
                AuraMainPage.LightSvr.CreateProfile((int)AuraMainPage.svr_profile.Profile_Burst, (int)AuraMainPage.SvrEffectMode.Static);
                AuraMainPage.LightSvr.FreezeService();
                // The HID path runs after the freeze; it calls FreezeService again itself before
                // sending.
                GL12CM_SetEffectBIOS();
            }
        }
        #endregion

        /// <summary>
        /// Returns true only when ModelName is "G11", "G20", "G31", "GT51" or "GD30"; "G12", "G21"
        /// and the empty default give false. WriteAuraIniFile uses it to choose which boot flag to
        /// save.
        /// </summary>
        public static bool IsOldModel()
        {
            if (ModelName == "G11" || ModelName == "G20" || ModelName == "G31" || ModelName == "GT51" || ModelName == "GD30")
                return true;
            return false;
        }

    }
}
