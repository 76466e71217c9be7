/*
 * Builds the two reel sound models, one for regular spins and one for free spins, and stores them
 * on the machine environment. Load must run before ProcessEnvironment, because every lookup except
 * the anticipation sounds goes through the sounds scene that Load captures. CreateSpinSoundModel
 * resolves the stop, win, speed-up and optional spin-start sounds by id. It also gets one
 * anticipation sound per reel column from an IAnticipationSounds and passes everything to an
 * overridable factory method. Subclasses can change the free-spin stop sound, the anticipation
 * source and the model types through the virtual members.
 */
using System.Linq;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.SoundsComponents {
    /// <summary>
    /// Supplies one anticipation sound per reel column, looked up in the environment's sounds scene
    /// by filling the id pattern with the column index.
    /// </summary>
    internal class AnticipationSounds : IAnticipationSounds {
        private readonly string _anticipationPattern;
        private readonly MachineEnvironment _environment;

        public AnticipationSounds(string anticipationPattern, MachineEnvironment environment) {
            _anticipationPattern = anticipationPattern;
            _environment = environment;
        }

        /// <summary>
        /// With the pattern "anticipationSound_0_{0}" and five columns, ids "anticipationSound_0_0"
        /// through "anticipationSound_0_4" are looked up, and each array index matches its column
        /// index.
        /// </summary>
        public ISoundPlayerWrapper[] GetSounds() {
            int columns = GetSlotColumns(_environment);
            var sounds = new ISoundPlayerWrapper[columns];
            for (int i = 0; i < columns; i++) {
                sounds[i] = Utils.GetSoundWrapper(_environment.SoundsScene.FindById<GameComponent>(string.Format(_anticipationPattern, i)));
            }
            return sounds;
        }

        /// <summary>
        /// Column count that sizes the array; by default it is the single slot's reel count.
        /// </summary>
        protected virtual int GetSlotColumns(MachineEnvironment environment) {
            return environment.SlotParams.ReelCount;
        }
    }

    internal class MultiEngineAnticipationSounds : AnticipationSounds {
        public MultiEngineAnticipationSounds(string anticipationPattern, MachineEnvironment environment) : base(anticipationPattern, environment) { }

        /// <summary>
        /// Takes the widest slot so that every slot's columns get a sound; slots of 5 and 6 reels
        /// give 6. The environment must be a MultiEngineMachineEnvironment or the cast throws, and
        /// an empty parameter list makes Max throw.
        /// </summary>
        protected override int GetSlotColumns(MachineEnvironment environment) {
            return ((MultiEngineMachineEnvironment) environment).MultiSlotParams.Params.Select(slot => slot.ReelCount).Max();
        }
    }

    internal class SpinSoundModelsComponent: EnvironmentComponent {
        private const string STOP_CLICK = "stop_click";
        private const string GENERAL_WIN = "general_win";
        protected const string REEL_SPIN = "reels_spin";
        private const string ANTICIPATION_REEL = "anticipationSound_0_{0}";
        private const string ANTICIPATION_SPEED_UP = "anticipationSpeedUp";

        protected GameComponent _soundsScene;

        /// <summary>
        /// Free-spin models use the regular stop click unless a subclass returns another id.
        /// </summary>
        protected virtual string FreeSpinReelSpinStopClick => STOP_CLICK;

        public override void Load(LoadContext context) {
            _soundsScene = context.SoundsScene;
        }

        public override void ProcessEnvironment() {
            MachineEnvironment.RegularSpinSoundModel     = CreateSpinSoundModel(true, STOP_CLICK, GENERAL_WIN, REEL_SPIN, ANTICIPATION_REEL, ANTICIPATION_SPEED_UP);
            MachineEnvironment.FreeSpinSoundModel        = CreateSpinSoundModel(false, FreeSpinReelSpinStopClick, GENERAL_WIN, null, ANTICIPATION_REEL, ANTICIPATION_SPEED_UP);
        }

        private IReelSoundModel CreateSpinSoundModel(bool isRegularSpins, string stopClick, string generalWin, string reelSpin, string anticipationReel, 
                                                    string anticipationSpeedUp) {
            ISoundPlayerWrapper reelStop = Utils.GetSoundWrapper(_soundsScene.FindById<GameComponent>(stopClick));
            ISoundPlayerWrapper win = Utils.GetSoundWrapper(_soundsScene.FindById<GameComponent>(generalWin));

            ISoundPlayerWrapper speedUp = Utils.GetSoundWrapper(_soundsScene.FindById<GameComponent>(anticipationSpeedUp)); // для анимации ожидания

            ISoundPlayerWrapper slotStart = null;
            // Only the regular model passes a spin id; free spins pass null, so slotStart stays
            // null. The id with the "_1" suffix is tried first, and the plain id is used when that
            // lookup returns null.
            if (!string.IsNullOrEmpty(reelSpin)) {
                slotStart = Utils.GetSoundWrapper(_soundsScene.FindById<GameComponent>(reelSpin + "_1") ?? 
                    _soundsScene.FindById<GameComponent>(reelSpin));
            }

            // Anticipation ids are resolved through MachineEnvironment.SoundsScene, not through
            // the _soundsScene field used above.
            ISoundPlayerWrapper[] anticipatorsSound = CreateAnticipatorSounds(anticipationReel).GetSounds();
            if (!isRegularSpins) {
                return CreateFreeSpinsSoundModel(reelStop, slotStart, win, anticipatorsSound, speedUp);
            }
            return CreateRegularSoundModel(reelStop, slotStart, win, anticipatorsSound, speedUp);
        }

        protected virtual IAnticipationSounds CreateAnticipatorSounds(string anticipationReel) {
            return new AnticipationSounds(anticipationReel, MachineEnvironment);
        }

        protected virtual IReelSoundModel CreateRegularSoundModel(ISoundPlayerWrapper reelStop, ISoundPlayerWrapper slotStart, ISoundPlayerWrapper win,
                                                               ISoundPlayerWrapper[] anticipatorsSound, ISoundPlayerWrapper speedUp) {
            return new DefaultReelSoundModel(reelStop, slotStart, win, anticipatorsSound, speedUp);
        }

        protected virtual IReelSoundModel CreateFreeSpinsSoundModel(ISoundPlayerWrapper reelStop, ISoundPlayerWrapper slotStart, ISoundPlayerWrapper win,
                                                                                    ISoundPlayerWrapper[] anticipatorsSound, ISoundPlayerWrapper speedUp) {
            return new DefaultReelSoundModel(reelStop, slotStart, win, anticipatorsSound, speedUp);
        }
    }
}
