/*
 * Lights a per-reel jackpot indicator when a stopped reel shows the watched icon, and turns all
 * indicators off when the scatter state is entered or an Accelerate message arrives. Initialize
 * builds one indicator per reel by formatting the template with the reel index. OnReelStopped
 * checks that reel's column in the current stop response and posts "on" to the matching indicator.
 * _needToHide records that something was turned on, so hiding happens once per batch. Initialize
 * must run before reel stops arrive, because the handler indexes the indicator list by reel index.
 */
namespace TelmeRia.Slot.Slot.Slot177.Jackpot
{
    using System.Collections.Generic;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using ReelsEngine.V2ToV3Migration;
    using SlotCommon;
    using TelmeRia.Slot.Events.ReelsEvents;
    using TelmeRia.Slot.Components;
    using TelmeRia.Shared;
    using Slots.Common;

    internal class Slot177IconOnReelComponent : ListenerSlotComponent, IListener<Accelerate>
    {
        private readonly string _iconTemplate;
        private readonly int _iconId;
        private IList<ControlNode> _iconIndicators;
        private bool _needToHide;

        /// <summary>
        /// With the default template, reel 2 maps to the scene id "jp_icon_2".
        /// </summary>
        public Slot177IconOnReelComponent(int iconId, string iconTemplate = "jp_icon_{0}")
        {
            _iconId = iconId;
            _iconTemplate = iconTemplate;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            MachineEnvironment.ReelEngine.ReelStoped += OnReelStopped;
            GameStateMachine.Scatter.Entered += OnScatterEntered;
        }

        public override void Unsubscribe()
        {
            // Unsubscribe may run when GameStateMachine is null, so only the scatter handler is
            // guarded; the reel engine handler is detached unconditionally.
            if (GameStateMachine != null)
            {
                GameStateMachine.Scatter.Entered -= OnScatterEntered;
            }
            MachineEnvironment.ReelEngine.ReelStoped -= OnReelStopped;

            base.Unsubscribe();
        }

        public override void Initialize()
        {
            _iconIndicators = new List<ControlNode>();

            for (var reelIndex = 0; reelIndex < MachineEnvironment.ReelConfig.ReelCount; reelIndex++)
            {
                var sceneId = string.Format(_iconTemplate, reelIndex);
                _iconIndicators.Add(MachineEnvironment.SlotScene.FindById<ControlNode>(sceneId));
            }
        }

        private void OnReelStopped(int reelIndex)
        {
            var viewReels = GameStateMachine.Stop.CurrentResponse.ViewReels;

            // Only the stopped reel's own column is checked, so an indicator lights only for reels
            // that show the icon.
            if (viewReels[reelIndex].Contains(_iconId))
            {
                _iconIndicators[reelIndex].PostStateMachineEvent("on");
                _needToHide = true;
            }
        }

        private void OnScatterEntered()
        {
            HidePlatinumIcons();
        }

        public void Handle(Accelerate message)
        {
            HidePlatinumIcons();
        }

        private void HidePlatinumIcons()
        {
            // When scatter entry and Accelerate both fire, the first call posts "off" to every
            // indicator and clears the flag, and the second call does nothing.
            if (_needToHide)
            {
                foreach (var icon in _iconIndicators)
                    icon.PostStateMachineEvent("off");

                _needToHide = false;
            }
        }
    }
}
