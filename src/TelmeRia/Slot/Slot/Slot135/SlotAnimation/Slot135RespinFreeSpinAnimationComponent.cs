/*
 * Free spin respin animations for this slot, built around sticky wilds and expandable wild line
 * wins. Starting respins plays any line wins, creates the sticky wild and starts the spin. Ending
 * respins removes the sticky wild, plays the base end animation and returns the footer to idle
 * spin. Respin line wins reuse the free spin expandable wild action, fed with the wild icon
 * indexes gathered in Initialize. As a runner it holds the caller's awaiter during a respin start,
 * and on recovery it only re-sends the start and win messages.
 */
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.EventArgs.ReSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot135.WildAnimations;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Events;

namespace TelmeRia.Slot.Slot.Slot135.SlotAnimation
{
    internal class Slot135RespinFreeSpinAnimationComponent : RespinFreeSpinAnimationComponent, IRunnerComponent
    {
        private readonly Slot135StickyWildComponent _stickyWildComponent;
        private readonly Slot135ExpandableWildOperations _wildOperations;
        private readonly FooterComponent _footer;

        private List<int> _wildsIconsIndexes;

        public Slot135RespinFreeSpinAnimationComponent(
            Slot135StickyWildComponent stickyWildComponent,
            Slot135ExpandableWildOperations wildOperations,
            FooterComponent footer)
        {
            _stickyWildComponent = stickyWildComponent;
            _wildOperations = wildOperations;
            _footer = footer;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Collected once here. BuildFreeSpinLineAction depends on this list, so Initialize
            // must run before any line action is built.
            _wildsIconsIndexes = MachineEnvironment.SlotParams.WildIcons.Select(icon => icon.IconIndex).ToList();
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            // Acts only when the Stop state's current response still has respins left. Otherwise
            // the method returns at once and leaves the awaiter untouched.
            if (GameStateMachine.Stop.CurrentResponse.ReSpinCount > 0)
            {
                // The reference is taken before the awaiter is handed out in the Start message.
                // Awaiting its Task then holds this runner until the awaiter completes.
                awaiter.AddRef();
                
                MachineEnvironment.EventAggregator.SendMessage(new Start(awaiter, 0, 0));
                await awaiter.Task;
            }
        }

        protected override AbstractIntervalAction StopToBeginRespinsAnimation(SpinResponse current)
        {
            // The respin start event is sent when the action is built, before any of the returned
            // actions play.
            MachineEnvironment.EventAggregator.SendMessage<Events.RespinEvents.Start>();
            // Steps run in order: line wins (an empty action when there are none), then creating
            // the sticky wild, then the spin start with the free spin config.
            return new SequenceInterval(
                current.WinLines.Count == 0 ? new EmptyIntervalAction() : BuildReSpinLineAction(current, MachineEnvironment.GameConfig.FreeSpinConfig),
                new FuncIntervalAction(() => _stickyWildComponent.CreateStickyWild()),
                CreateStartSpinAnimation(MachineEnvironment.GameConfig.FreeSpinConfig));
        }

        protected override AbstractIntervalAction StopToEndRespinsAnimation(SpinResponse current)
        {
            MachineEnvironment.EventAggregator.SendMessage<Events.RespinEvents.End>();
            // The base end animation is built first, but in the sequence it plays only after the
            // sticky wild has been removed. The footer returns to idle spin last.
            var win = base.StopToEndRespinsAnimation(current);
            return new SequenceInterval(
                    new FuncIntervalAction(() => _stickyWildComponent.RemoveStickyWild()),
                    win,
                    new FuncIntervalAction(() => _footer.Footer.ToIdleSpin()));
        }

        protected override AbstractIntervalAction BuildReSpinLineAction(SpinResponse response, 
            ISpinConfig spinConfig)
        {
            // Respin wins use the same expandable wild line action as free spins.
            return BuildFreeSpinLineAction(response, spinConfig);
        }

        protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponse response, 
            ISpinConfig spinConfig)
        {
            return new FreeSpinExpandableWildLineAction(
                MachineEnvironment.ReelEngine,
                response.ViewReels,
                response.WinLines,
                MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject,
                spinConfig,
                _wildsIconsIndexes,
                MachineEnvironment.FreeSpinSoundModel.GetWinSound(),
                MachineEnvironment.SlotParams.WildEnumerator,
                MachineEnvironment.WildActivator,
                _wildOperations);
        }

        protected override AbstractIntervalAction RespinsRecoveryAnimation(SpinResponse current)
        {
            MachineEnvironment.EventAggregator.SendMessage<Events.RespinEvents.Start>();
            // Recovery plays no animation. It only re-sends the respin start and a win message
            // carrying the collapsing win and free spins amounts.
            MachineEnvironment.EventAggregator.SendMessage(new Shared.Slot.Events.SlotEvents.Win(current.CollapsingWinAmount, current.FreeSpinsAmount));
            return new EmptyIntervalAction();
        }
    }
}
