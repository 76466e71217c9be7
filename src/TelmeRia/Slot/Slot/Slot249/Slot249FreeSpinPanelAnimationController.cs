/*
 * Drives the free spin progress panel in the slot scene. Initialize looks up the progress items,
 * counters, jackpot and multiplier text nodes once, and the Update methods write strings into
 * them. The counter animation posts a "win" event to one progress item. Its task completes only
 * when that item's filter fires, and the counter text is written at that same moment. Only one
 * completion source is held, so each call replaces the previous one. Dispose completes any pending
 * task so awaiting callers are released.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.StateMachine;
using Slots.Common;


namespace TelmeRia.Slot.Slot.Slot249
{
    public class Slot249FreeSpinPanelAnimationController : SlotComponent
    {
        List<AbstractNode> _freeSpinsProgressObjectList;

        AbstractTextRendererNode _currentFreeSpinsAmountTextObject;
        AbstractTextRendererNode _totalFreeSpinsAmountTextObject;
        AbstractTextRendererNode _jackpotValueTextObject;
        List<AbstractTextRendererNode> _multiplierTextObjectList;

        private TaskCompletionSource _tcs;

        public override void Initialize()
        {
            base.Initialize();

            // Items matched by "item_{0}" are addressed by list index in every method below, so an
            // index outside this list throws.
            _freeSpinsProgressObjectList = MachineEnvironment.SlotScene.FindAllByPattern<AbstractNode>("item_{0}");
            _currentFreeSpinsAmountTextObject = MachineEnvironment.SlotScene.FindById<AbstractTextRendererNode>("current");
            _totalFreeSpinsAmountTextObject = MachineEnvironment.SlotScene.FindById<AbstractTextRendererNode>("total");
            _jackpotValueTextObject = MachineEnvironment.SlotScene.FindById<AbstractTextRendererNode>("jp_0");
            _multiplierTextObjectList = MachineEnvironment.SlotScene.FindAllByPattern<AbstractTextRendererNode>("multiplier_{0}");
        }

        public Task RunUpdateFreeSpinsCounterAnimationAsync(int itemIndex, string textValue)
        {
            _tcs = new TaskCompletionSource();

            // A progress item that is not a ControlNode makes this cast throw.
            ControlNode freeSpinsProgressObject = (ControlNode)_freeSpinsProgressObjectList[itemIndex];

            // Filters from an earlier call on this item are cleared so an old callback cannot fire
            // for the new "win" event.
            freeSpinsProgressObject.EventFilters.Clear();
            freeSpinsProgressObject.EventFilters.Add(new EventFilterByEventName("win", () =>
            {
                UpdateFreeSpinsCounters(itemIndex, textValue);
                // TrySetResult is used because Dispose may already have completed this source.
                _tcs.TrySetResult();
            }));

            // The post is not awaited; the returned task depends only on the filter above firing.
            freeSpinsProgressObject.PostStateMachineEventAsync("win");
            return _tcs.Task;
        }

        public void UpdateFreeSpinsCounters(int objectIndex, string textValue)
        {
            _freeSpinsProgressObjectList[objectIndex].FindById<AbstractTextRendererNode>("value").TextRenderer.Text = textValue;
        }

        /// <summary>
        /// The same index sets both the item's own "multiplier" child and the matching
        /// "multiplier_{0}" node, so both lists must share one ordering.
        /// </summary>
        public void UpdateMultipliers(int objectIndex, string textValue)
        {
            _freeSpinsProgressObjectList[objectIndex].FindById<AbstractTextRendererNode>("multiplier").TextRenderer.Text = textValue;
            _multiplierTextObjectList[objectIndex].TextRenderer.Text = textValue;
        }

        public void UpdateJackpot(string textValue)
        {
            _jackpotValueTextObject.TextRenderer.Text = textValue;
        }

        public void UpdateFreeSpinsWinAmount(string totalFreeSpinsAmountText, string currentFreeSpinsAmountText)
        {
            _totalFreeSpinsAmountTextObject.TextRenderer.Text = totalFreeSpinsAmountText;
            _currentFreeSpinsAmountTextObject.TextRenderer.Text = currentFreeSpinsAmountText;
        }

        public override void Dispose()
        {
            _tcs?.TrySetResult();
            base.Dispose();
        }
    }
}
