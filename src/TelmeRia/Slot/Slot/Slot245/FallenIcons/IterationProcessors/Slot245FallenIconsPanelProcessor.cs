/*
 * Base for processors that show or hide the win panel during a fallen-icons iteration. It acts
 * only when the iteration removed icons and passes the iteration's win multiplier to the subclass.
 * The panel node is found lazily, and its events are named after the multiplier.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons.IterationProcessors
{
    public abstract class Slot245FallenIconsPanelProcessor : ISlot245FallenIconsIterationProcessor
    {
        private readonly ISlotSceneProvider _sceneProvider;
        protected readonly Lazy<ControlNode> PrizePanel;

        protected abstract Task ProcessAsync(int multiplier, CancellationToken token);

        public Slot245FallenIconsPanelProcessor(ISlotSceneProvider sceneProvider)
        {
            _sceneProvider = sceneProvider;

            // The lookup is deferred until the first show or hide, so the slot scene must exist by
            // then.
            PrizePanel = new Lazy<ControlNode>(() => _sceneProvider.SlotScene.FindById<ControlNode>("highlight"));
        }

        public Task ProcessAsync(Slot245FallenIconsItemModel iteration, CancellationToken token)
        {
            return iteration.FallenIcons.HasRemovedIcons
                ? ProcessAsync(iteration.WinMultiplier, token)
                : Task.CompletedTask;
        } //Процессим только при HasRemovedIcons

        protected Task ShowPanelAsync(int multiplier, CancellationToken token)
        {
            // The multiplier becomes the event suffix: multiplier 3 posts "show_x3", and hiding
            // posts "hide_x3".
            var eventPostfix = "x" + multiplier;
            return PrizePanel.Value.PostStateMachineEventAsync("show_" + eventPostfix, token);
        }

        protected Task HidePanelAsync(int multiplier, CancellationToken token)
        {
            var eventPostfix = "x" + multiplier;
            // The hide event is posted and a completed task is returned at once, so the chain does
            // not wait for the hide to finish, unlike ShowPanelAsync.
            PrizePanel.Value.PostStateMachineEvent("hide_" + eventPostfix);

            return Task.CompletedTask;
        }
    }
}
