namespace AURA.AURA_Model
{
    /// <summary>
    /// The lighting generation that ACPI WMI reports at 0xC00F0000 (AuraHelper.SupportMachine).
    /// The board names in AppUserControl.ProductDic give 9, 18 and 20; the others are the modes
    /// for which Resetdefault writes each model's registers.
    /// </summary>
    public enum GEN : byte
    {
        Gen_G11 = 3,
        Gen_G12 = 4,
        Gen_GD31 = 6,
        Gen_G20 = 7,
        Gen_GD30 = 8,
        Gen_GL12CP = 9,
        Gen_GL12CX = 18,
        Gen_G21 = 20
    }

    public partial class AuraMainPage
    {
        /// <summary>
        /// The generation each page stores in SupportMachine, as SetBIOS_and_Logfile tells them
        /// apart: the GT51 page keeps Gen_G12, the G31 page Gen_GD31, the G12 and G21 pages
        /// Gen_GL12CX. No page stores G12's value.
        /// </summary>
        public enum MachineList : uint
        {
            G11 = GEN.Gen_G11,
            GT51 = GEN.Gen_G12,
            G30 = GEN.Gen_GD31,
            G20G31 = GEN.Gen_G20,
            GD30 = GEN.Gen_GD30,
            GL12CP = GEN.Gen_GL12CP,
            G12 = 17,
            GL12CM = GEN.Gen_GL12CX
        }

        public enum PowerSet
        {
            PowerOff = 0,
            PowerOn = 1,
            PowerBreath = 2
        }

        /// <summary>
        /// One number per effect, for the lighting service's mode and the HID library's effect.
        /// Those below Breath go to the service; Breath and above to HID, and those above Breath
        /// light every zone at once. The service's own numbers can't be known here: these keep
        /// that order, and ColorCycle, Temperature and Music are AuraFunc's.
        /// </summary>
        public enum SvrEffectMode
        {
            Static = 0,
            Pulse = 1,
            Strobing = 2,
            ColorCycle = 3,
            Temperature = 4,
            Music = 5,
            Breath = 6,
            Rainbow = 7,
            Comet = 8,
            Flash = 9,
            ROG_Blade = 10
        }

        /// <summary>
        /// The funcid of a profile sent to the lighting service, beside the fixed ones that
        /// ServiceHelper writes (8: rescan, 14: freeze) and SetFunc.AURA_ORDER.
        /// </summary>
        public enum svr_profile
        {
            Profile_Burst = 2
        }
    }

    public enum LightSwitch
    {
        ON = 1
    }

    public enum SetFunc
    {
        AURA_ORDER = 9
    }

    public enum AuraFunc
    {
        AURA_MODE_SYNC_BREATHING = AuraMainPage.SvrEffectMode.Pulse,
        AURA_MODE_COLOR_CYCLE = AuraMainPage.SvrEffectMode.ColorCycle,
        AURA_MODE_TEMPERATURE = AuraMainPage.SvrEffectMode.Temperature,
        AURA_MODE_MUSIC = AuraMainPage.SvrEffectMode.Music
    }

    public enum AuraState
    {
        STATE_S0 = 0
    }

    public enum FormationDirection
    {
        Left = 0,
        Right = 1
    }
}
