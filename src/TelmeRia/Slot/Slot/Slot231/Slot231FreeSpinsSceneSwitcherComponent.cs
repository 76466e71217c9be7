/*
 * Switches scene nodes between the base look and the free-spin look. On start and on recovery it
 * posts "fs" to the feature panel, the top background and the reel background. It then turns each
 * feature sign on or off depending on whether the mode's feature list contains it. On end it posts
 * "default" to the same three nodes. Start and end wait first, while recovery switches at once.
 * Initialize looks up every node, so it must run before any handler.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot231;
using TelmeRia.Slot.Components;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using ReelNetApiFreeSpinMode = TelmeRia.Core.ReelNetAPI.FreeSpinMode;

namespace TelmeRia.Slot.Slot.Slot231
{
    public class Slot231FreeSpinsSceneSwitcherComponent : ListenerSlotComponent,
        IListener<Start>,
        IListener<Recovery>,
        IListener<End>
    {
        /// <summary>
        /// Milliseconds, as passed to GameTimer.Wait.
        /// </summary>
        private const int DelayBeforeSceneSwitch = 500;

        private AbstractNode _featuresPanel;
        private AbstractNode _reels;
        private AbstractNode _background;
        /// <summary>
        /// Maps each of the three sign features to its node inside the feature panel.
        /// </summary>
        private IReadOnlyDictionary<FreeSpinsFeature, AbstractNode> _freeSpinSigns;
        
        public override void Initialize()
        {
            base.Initialize();
            _featuresPanel = MachineEnvironment.SlotScene.FindById<AbstractNode>("feature_panel");
            _background = MachineEnvironment.SlotScene.FindById<AbstractNode>("bg_top");
            _reels = MachineEnvironment.SlotScene.FindById<AbstractNode>("reel_bg_0");
            var freeSpinSigns = new Dictionary<FreeSpinsFeature, AbstractNode>
            {
                {FreeSpinsFeature.Multiplier, _featuresPanel.FindById<AbstractNode>("fs_multi")},
                {FreeSpinsFeature.WildReel, _featuresPanel.FindById<AbstractNode>("fs_tall")},
                {FreeSpinsFeature.Wilds, _featuresPanel.FindById<AbstractNode>("fs_random")}
            };
            _freeSpinSigns = freeSpinSigns;
        }

        /// <summary>
        /// async void, so the sender is not held up by the delay and the scene switches after the
        /// handler has returned.
        /// </summary>
        public async void Handle(Start message)
        {
            await GameTimer.Wait(DelayBeforeSceneSwitch);
            TurnOnFreeSpinsPanel(message.FreeSpinModeId);
        }

        public void Handle(Recovery message)
        {
            // No delay here, so a recovered game shows the free-spin scene straight away.
            TurnOnFreeSpinsPanel(message.FreeSpinModeId);
        }

        public async void Handle(End message)
        {
            await GameTimer.Wait(DelayBeforeSceneSwitch);
            _featuresPanel.PostStateMachineEvent("default");
            _background.PostStateMachineEvent("default");
            _reels.PostStateMachineEvent("default");
        }

        private void TurnOnFreeSpinsPanel(int freeSpinModeId)
        {
            _featuresPanel.PostStateMachineEvent("fs");
            _background.PostStateMachineEvent("fs");
            _reels.PostStateMachineEvent("fs");
            // The mode id must be a key of FreeSpinsFreatures, or the indexer throws.
            var rules = Slot231SharedConsts.FreeSpinsFreatures[freeSpinModeId];
            foreach (var sign in _freeSpinSigns.Keys)
            {
                var node = _freeSpinSigns[sign];
                // For example, a mode with Multiplier and Wilds turns fs_multi and fs_random on
                // and fs_tall off.
                var state = rules.Contains(sign) ? "on" : "off";
                node.PostStateMachineEvent(state);
            }
        }
    }
}
