/*
 * Holds one named set of six scene state ids for the spin button: spin, stop and skip, each
 * enabled and disabled. The constructor is private, so the static presets are the only instances;
 * SpinButtonView reads the field that matches the state it is asked to enter.
 */
namespace TelmeRia.Slot.Footer.SpinButtons
{
    /// <summary>
    /// Contains ids of <see cref="Monosyne.Scene.V2.SceneObject">Scene objects</see> that meant to be states of the spin button.
    /// See also <see cref="ReelsEngine.V2ToV3Migration.GameComponentExtensions.ToState">ToState</see>.
    /// </summary>
    public class SpinButtonStateIds
    {
        /// <summary>
        /// SpinButtonView uses this set when none is passed in. AutoSpinOnFreeSpinsNarrow holds the
        /// same six ids as this one.
        /// </summary>
        public static readonly SpinButtonStateIds Default = new SpinButtonStateIds("up", "dis", "up2", "dis2", "up7", "dis7");
        /// <summary>
        /// AutoSpin and AutoSpinOnFreeSpins differ only in their two spin ids; their stop and skip
        /// ids are the same.
        /// </summary>
        public static readonly SpinButtonStateIds AutoSpin = new SpinButtonStateIds("up3", "dis3", "up6", "dis6", "up8", "dis8");
        public static readonly SpinButtonStateIds AutoSpinOnFreeSpins = new SpinButtonStateIds("up5", "dis5", "up6", "dis6", "up8", "dis8");
        public static readonly SpinButtonStateIds ActiveAutoSpin = new SpinButtonStateIds("up5", "dis5", "up4", "dis4", "up8", "dis8");
        public static readonly SpinButtonStateIds AutoSpinNarrow =
            new SpinButtonStateIds("up9", "dis9", "up2", "dis2", "up7", "dis7");
        public static readonly SpinButtonStateIds AutoSpinOnFreeSpinsNarrow =
            new SpinButtonStateIds("up", "dis", "up2", "dis2", "up7", "dis7");
        public static readonly SpinButtonStateIds ActiveAutoSpinNarrow = new SpinButtonStateIds("up", "dis", "up10", "dis10", "up7", "dis7");

        /// <summary>
        /// The fields follow the constructor's parameter order: spin enabled and disabled, stop
        /// enabled and disabled, skip enabled and disabled.
        /// </summary>
        public readonly string EnabledSpin;
        public readonly string DiabledSpin;
        public readonly string EnabledStop;
        public readonly string DisabledStop;
        public readonly string EnabledSkip;
        public readonly string DisabledSkip;

        private SpinButtonStateIds(string enabledSpin, string diabledSpin, string enabledStop, string disabledStop, string enabledSkip, string disabledSkip)
        {
            this.EnabledSpin = enabledSpin;
            this.DiabledSpin = diabledSpin;
            this.EnabledStop = enabledStop;
            this.DisabledStop = disabledStop;
            this.EnabledSkip = enabledSkip;
            this.DisabledSkip = disabledSkip;
        }
    }
}
