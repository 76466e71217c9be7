/*
 * Animates the WolfMan multiplier reveal inside the "feature_info" panel, the same panel that the
 * character message controller drives. It writes each multiplier from the current response into a
 * text node, with a configured delay after each one. It then writes the winning multiplier and
 * awaits an "anim" state-machine event. The scene nodes are resolved lazily through a shared
 * container lookup.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.WolfMan
{
    public class Slot276MultiplierShuffleController
    {
        private readonly Slot276WolfManDataProvider _wolfManDataProvider;
        private readonly ISlot276WolfManConfig _wolfManConfig;
        private readonly IFramePulse _framePulse;
        private readonly Lazy<AbstractTextRendererNode> _multiplier;
        private readonly Lazy<ControlNode> _multiplierStm;

        public Slot276MultiplierShuffleController(
            ISlotSceneProvider sceneProvider,
            Slot276WolfManDataProvider wolfManDataProvider,
            ISlot276WolfManConfig wolfManConfig,
            IFramePulse framePulse)
        {
            _wolfManDataProvider = wolfManDataProvider;
            _wolfManConfig = wolfManConfig;
            _framePulse = framePulse;
            // Both child lookups capture this local lazy container, so the panel is searched at
            // most once.
            var container = new Lazy<ControlNode>(() => sceneProvider.SlotScene.FindById<ControlNode>("feature_info"));
            _multiplier = new Lazy<AbstractTextRendererNode>(() => container.Value.FindById<AbstractTextRendererNode>("fs_count"));
            _multiplierStm = new Lazy<ControlNode>(() => container.Value.FindById<ControlNode>("fs_count_anim"));
        }


        public async Task ShuffleMultipliersAsync(CancellationToken token)
        {
            var allMultipliers = _wolfManDataProvider.GetAllMultipliers();
            // The list and its count are passed to Utils.Shuffle, and each returned value is shown
            // in turn.
            var shuffledMultipliers = Utils.Shuffle(allMultipliers, allMultipliers.Count);
            foreach (var multiplier in shuffledMultipliers)
            {
                _multiplier.Value.TextRenderer.Text = $"{multiplier}x";
                await GameTimer.Wait(_wolfManConfig.DelayBetweenMultipliers, _framePulse, token).WithCancellation(token);
            }

            // Example: multipliers 2, 3 and 5 give three texts and three delays, then the won
            // value, such as "5x". An empty list skips straight to this line.
            _multiplier.Value.TextRenderer.Text = $"{_wolfManDataProvider.GetWinMultiplier()}x";
            await _multiplierStm.Value.PostStateMachineEventAsync("anim", token);
        }
    }
}
