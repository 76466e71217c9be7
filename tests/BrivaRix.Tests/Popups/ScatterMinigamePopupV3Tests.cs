/*
 * Checks the scatter minigame popup's pick flow. The first pressed button sends one request, the
 * popup runs its click step and then its finish step, and it closes with the requestor's answer. A
 * later press is ignored. The popup subclass records its two steps instead of animating. The
 * requestor records each selection and answers with one fixed response, so both can be compared
 * exactly.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.PopupsComponents.Scatter;
using Xunit;

namespace BrivaRix.Tests.Popups
{
    public class ScatterMinigamePopupV3Tests
    {
        /// <summary>
        /// Overrides the two animated steps with recorders, so the test sees their order and
        /// arguments without playing any scene animation.
        /// </summary>
        private class PickPopup : ScatterMinigamePopupV3
        {
            public PickPopup(ContainerNode node) : base(node)
            {
            }

            public List<string> Played { get; } = new List<string>();

            protected override Task ProcessButtonClickAsync(ScatterResponse result)
            {
                // The pick is recorded as the pressed button's position in the popup's button
                // list, so item_1 gives "pick 1".
                Played.Add($"pick {Buttons.IndexOf(PressedButton)}");
                return Task.CompletedTask;
            }

            protected override Task ProcessFinishSequenceAsync(ScatterResponse clickResult, int selectedIndex)
            {
                Played.Add($"finish {selectedIndex}");
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Answers every request at once with the same response object, which lets the test check
        /// identity with Assert.Same.
        /// </summary>
        private class Requestor : IScatterGameRequestor
        {
            public List<int> Sent { get; } = new List<int>();

            public ScatterResponse Answer { get; } = new ScatterResponse { ProgressivePrize = 500 };

            public Task<ScatterResponse> SendScatterRequestAsync(int selection)
            {
                Sent.Add(selection);
                return Task.FromResult(Answer);
            }
        }

        [Fact]
        public async Task OnlyTheFirstPickIsSentAndThePopupClosesWithItsAnswer()
        {
            var stage = new PopupStage();
            var popup = new SlotUiControlFactory(stage.Game).Create<PickPopup>("slot/popups/pick/scene.object");
            // The two buttons are added to the scene before Initialize is called, and they follow
            // the item_N naming.
            popup.SceneObject.AddChild(new ButtonNode(stage.Game) { Id = "item_0" });
            popup.SceneObject.AddChild(new ButtonNode(stage.Game) { Id = "item_1" });
            popup.Initialize();
            var requestor = new Requestor();
            // The requestor is handed over after Initialize, with null as the second argument.
            popup.PostInitialize(requestor, null);
            ScatterResponse closedWith = null;
            popup.OnClosed += result => closedWith = result;

            popup.SceneObject.FindById<ButtonNode>("item_1").DoClick();
            popup.SceneObject.FindById<ButtonNode>("item_0").DoClick();
            // Closing follows the request and both steps asynchronously, so the stage runs until
            // the closed event has delivered a result.
            await stage.RunUntil(() => closedWith != null);

            // A single selection of 1 shows that the later press on item_0 sent nothing.
            Assert.Equal(new[] { 1 }, requestor.Sent);
            // The click step runs before the finish step, and both use the first pick's index.
            Assert.Equal(new[] { "pick 1", "finish 1" }, popup.Played);
            Assert.Same(requestor.Answer, closedWith);
            // The same answer is both passed to the closed event and kept as the popup's minigame
            // result.
            Assert.Same(requestor.Answer, popup.MiniGameResult);
        }
    }
}
