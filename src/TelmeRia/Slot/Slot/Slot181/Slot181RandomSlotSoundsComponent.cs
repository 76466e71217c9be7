/*
 * Random slot sounds component that keeps its sounds from running whenever the stopped spin shows
 * a super stack of wild icons; in every other case the base class decides.
 */
using System.Linq;
using Monosyne.Components;
using TelmeRia.Slot.Common.SuperStack;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot181
{
    internal class Slot181RandomSlotSoundsComponent : RandomSlotSoundsComponent
    {
        private BaseStackDetector _stackDetector;

        public Slot181RandomSlotSoundsComponent()
            : base(false)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            IGraphicsSlotParams slotParams = MachineEnvironment.SlotParams;
            var commonSize = new Monosyne.Size(slotParams.ReelCount, slotParams.LineCount);
            // The detector uses the reel count by line count size for both of its sizes and
            // watches the icon index of every configured wild icon.
            _stackDetector = new ViewReelsSuperStackDetector(commonSize, commonSize, slotParams.WildIcons.Select(i => i.IconIndex).ToList());
        }

        protected override bool IsCanRun(SpinResult response)
        {
            // Checks the state machine's stop response, not the response passed in.
            if (_stackDetector.GetSuperStack(GameStateMachine.Stop.CurrentResponse).IsValid)
                return false;

            return base.IsCanRun(response);
        }
    }
}
