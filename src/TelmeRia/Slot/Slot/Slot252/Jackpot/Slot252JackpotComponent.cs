/*
 * Reuses the Slot211 jackpot behaviour with its own checkpoint name, a rolling counter line made
 * of cloned text cells, and a cell shift for the '1' glyph. After the base run, it tries to show a
 * mega jackpot popup only when neither the current nor the previous response has respins. While
 * the popup is up it holds the awaiter open.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot211;
using TelmeRia.Slot.Slot.Slot237.Jackpot;
using Slots.Common.ShiftedCounter;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot252.DataProviders.Engine;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Slot.Slot252.RespinAnimation;

namespace TelmeRia.Slot.Slot.Slot252.Jackpot
{
    internal class Slot252JackpotComponent : Slot211JackpotComponent
    {
        private readonly ISlot252RespinAnimationController _respinAnimationController;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot252JackpotComponent(IList<int> jackpotProgressiveIds, SlotCommon.Slot125.Config.IJackpotConfig slotConfig,
            ISlot252RespinAnimationController respinAnimationController, IResponseProvider<SpinResponse> responseProvider) : base(jackpotProgressiveIds, slotConfig)
        {
            _respinAnimationController = respinAnimationController;
            _responseProvider = responseProvider;
        }

        protected override string JackpotCheckpointName => "COLLECT_TOTAL_BET_MULTIPLIER_TO_CALCULATE_SPIN_RESULT";

        protected override LineCells GetCountingLine(CellPropsProvider cellPropsProvider, AbstractNode jpHolder,
            ContainerNode counterHolder, BitmapTextNode sample)
        {
            // Fifty copies of the sample text become the cells that the counter line shifts
            // through.
            var clones = GetClonedTexts(sample, counterHolder, 50);
            return new Slot237LineCells(counterHolder.BoundingRect.Size(), sample.BoundingRect.Size(),
                JackpotConfig.JackpotShiftDuration, clones, cellPropsProvider);
        }

        protected override CellPropsProvider GetCellPropsProvider()
        {
            // Adds a 0.2f shift for cells showing '1' on top of the base cell properties.
            return base.GetCellPropsProvider().WithCellShift('1', 0.2f);
        }

        public override async void Run(Awaiter<bool> awaiter)
        {
            base.Run(awaiter);
            // Through ?., a null previous response compares as not greater than zero, so the first
            // spin reaches the popup check.
            if (_responseProvider.Current.ReSpinCount > 0 || _responseProvider.Previous?.ReSpinCount > 0)
            {
                return;
            }
            // AddRef before the await makes the caller's awaiter wait for the popup task, which
            // Release then lets go.
            awaiter.AddRef();
            await _respinAnimationController.TryToShowMegaJackpotWinAsync();
            awaiter.Release();
        }
    }
}
