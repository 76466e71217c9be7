/*
 * Scatter-spin reel stops are built as the machine's own stop action, using the regular-spin
 * config and sound model, the first anticipator activator, and the config and jackpot helper given
 * at construction.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Anticipators;
using TelmeRia.Slot.Actions.Lines.Animations;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Actions.Sequence;
using Monosyne.Ext;
using System.Linq;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;

namespace TelmeRia.Slot.Slot.Slot134.Animation
{
    /// <summary>
    /// Scatter animations reuse the same machine-specific reel stop action as regular spins, so
    /// both kinds of stop behave alike.
    /// </summary>
    internal class Slot134ScatterAnimationComponent : ScatterAnimationComponent
    {
        /// <summary>
        /// Held only to be handed to each stop action this component creates.
        /// </summary>
        private readonly Slot134Config _slotConfig;
        private readonly IBaseJackpotHelper _jackpotHelper;

        public Slot134ScatterAnimationComponent(Slot134Config slotConfig, IBaseJackpotHelper jackpotHelper)
        {
            _slotConfig = slotConfig;
            _jackpotHelper = jackpotHelper;
        }

        /// <summary>
        /// A new stop action is created for each response, using that response's view reels.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // The regular-spin config is used, not a scatter one, so stop timings match regular
            // spins. FirstOrDefault yields the default value when no activator is registered.
            return new Slot134SlotStopAction(MachineEnvironment.ReelEngine,
                                         response.ViewReels,
                                         GetRegularSpinConfig(),
                                         MachineEnvironment.GameConfig.AnticipationConfig,
                                         GetRegularSoundModel(),
                                                MachineEnvironment.AnticipatorActivator.FirstOrDefault(), _slotConfig, _jackpotHelper);
        }
    }
}
