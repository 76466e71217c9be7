/*
 * Runs the scatter chest-pick popup. Configuration locks every button until the welcome node's
 * "anim" enter action completes. The final animation then reveals the picked chest's free spin
 * count and win state, plays the item sound and the gorilla, and reveals and dims the other
 * chests. Only after those timed steps does it hand over to the base implementation. Buttons,
 * SelectedButtonId and _sceneObject come from the base popup.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using TelmeRia.Slot.ScatterGameSelector;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot80
{
    [SlotResource("slot/popups/scatter/scene.object")]
    class Slot80ScatterPopup : ScatterGameSelectorPopup
    {
        /// <summary>
        /// All three durations are milliseconds passed to GameTimer.Wait.
        /// </summary>
        private const int ShowUnselectedItemDuration = 3000;
        private const int ShowGorillaDelay = 500;
        private const int ShowSelectedItemDuration = 500;
        /// <summary>
        /// Each text_{i} holder may contain several nodes with this id; FindAllById returns all of
        /// them, and SetText writes the same value into each.
        /// </summary>
        private const string TextPattern = "result";
        private const string TextObjectPattern = "text_{0}";
        private const string TextObjectWinStatePattern = "win_{0}";
        private const string GorillaPattern = "gorilla";
        private const string ItemSoundPattern = "item_sound";

        public Slot80ScatterPopup(ContainerNode node) : base(node)
        {
        }

        protected override void OnConfigure(ScatterPopupConfigurationDto dto)
        {
            base.OnConfigure(dto);
            // Buttons start untouchable, so no chest can be picked while the welcome animation is
            // still playing.
            SetTouchable(false);
            var animState = _sceneObject.FindById<ControlNode>("welcome").StateMachine.FindStateById("anim");
            // The handler unsubscribes itself, so touch is enabled only once per configure.
            System.Action onWelcomeShown = null;
            onWelcomeShown = () =>
            {
                SetTouchable(true);
                animState.EnterAction.Done -= onWelcomeShown;
            };
            animState.EnterAction.Done += onWelcomeShown;
        }

        /// <summary>
        /// Being async void, this returns to its caller at the first await, and the remaining steps
        /// run as each wait completes.
        /// </summary>
        public override async void ShowFinalAnimation(GameSelected gameSelected)
        {
            // Text nodes "text_{i}" are indexed in parallel with Buttons, so the scene needs one
            // text node per button.
            List<AbstractNode> textObjs = new List<AbstractNode>(Buttons.Length);
            for (int i = 0; i < Buttons.Length; i++)
            {
                textObjs.Add(_sceneObject.FindById<AbstractNode>(string.Format(TextObjectPattern, i)));
            }

            var button = Buttons[SelectedButtonId];
            // The picked chest's count comes from SelectedInfo, while the other chests read
            // ScatterInfos by button index.
            SetText(textObjs[SelectedButtonId].FindAllById<BitmapTextNode>(TextPattern),
                gameSelected.SelectedInfo.FreeSpinCount.ToCommaSeparatedString());

            // The win state name comes from GetTextWinState, for example "win_0" for a bonus
            // entry.
            textObjs[SelectedButtonId].PostStateMachineEvent(GetTextWinState(gameSelected.SelectedInfo));
            button.PostStateMachineEvent("win");
            _sceneObject.FindById<AbstractNode>(ItemSoundPattern).PostStateMachineEvent("win");
            // The order is: chosen chest, sound, 500 ms pause, gorilla animation awaited, 500 ms
            // pause, then the other chests.
            await GameTimer.Wait(ShowGorillaDelay);
            await _sceneObject.FindById<AbstractNode>(GorillaPattern).PostStateMachineEventAsync("win");
            await GameTimer.Wait(ShowSelectedItemDuration);
            for (int i = 0; i < Buttons.Length; ++i)
            {
                if (i != SelectedButtonId)
                {
                    // ScatterInfos is read with the button index, so it needs an entry for every
                    // button in the same order.
                    SetText(textObjs[i].FindAllById<BitmapTextNode>(TextPattern),
                        gameSelected.ScatterInfos[i].FreeSpinCount.ToCommaSeparatedString());
                    Buttons[i].PostStateMachineEvent("dimmed");
                    textObjs[i].PostStateMachineEvent(GetLoseState(gameSelected.ScatterInfos[i]));
                }
            }

            // The unselected chests are shown for 3 s before the base flow closes the popup.
            await GameTimer.Wait(ShowUnselectedItemDuration);
            base.ShowFinalAnimation(gameSelected);
        }

        private string GetLoseState(ScatterInfo scatterInfo)
        {
            // Bonus entries map to state index 0, others to their Id. For example, Id 2 gives
            // "dimmed_2".
            return string.Format("{0}_{1}", "dimmed", scatterInfo.Bonus ? 0 : scatterInfo.Id);
        }

        private string GetTextWinState(ScatterInfo selectedInfo)
        {
            // A bonus entry maps to index 0, otherwise the Id is used. For example, Id 3 gives
            // "win_3".
            return string.Format(TextObjectWinStatePattern, selectedInfo.Bonus ? 0 : selectedInfo.Id);
        }

        private void SetText(List<BitmapTextNode> textObjects, string text)
        {
            // An empty list leaves every text unchanged.
            foreach (var textObject in textObjects)
            {
                textObject.TextRenderer.Text = text;
            }
        }

        private void SetTouchable(bool isTouchable)
        {
            // Every button gets the same flag, so touch is locked or unlocked for the whole set at
            // once.
            foreach (var button in Buttons)
            {
                button.SetIsTouchable(isTouchable);
            }
        }
    }
}
