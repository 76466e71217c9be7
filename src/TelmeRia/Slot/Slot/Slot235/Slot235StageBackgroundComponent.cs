/*
 * Keeps the slot background in step with the game stage: it posts bg_{stage} once at Initialize
 * from the start response, and again on every NewLevelAchieved.
 */
using TelmeRia.Slot.Components;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot235
{
    internal class Slot235StageBackgroundComponent : ListenerSlotComponent,
        IListener<Slot235Events.NewLevelAchieved>
    {
        private Monosyne.Scene.V3.AbstractNode _background;
        private readonly string _backgroundId;

        public Slot235StageBackgroundComponent(string backgroundId = "bg")
        {
            _backgroundId = backgroundId;
        }

        public override void Initialize()
        {
            _background = MachineEnvironment.SlotScene.FindById<Monosyne.Scene.V3.AbstractNode>(_backgroundId);
            ChangeBackground(StartGameResponse.GameStage);
        }

        /// <summary>
        /// By default, stage 3 posts bg_3; subclasses can override this mapping.
        /// </summary>
        protected virtual void ChangeBackground(int stageId)
        {
            _background.PostStateMachineEvent($"bg_{stageId}");
        }

        public void Handle(Slot235Events.NewLevelAchieved message)
        {
            ChangeBackground(message.Level);
        }
    }
}
