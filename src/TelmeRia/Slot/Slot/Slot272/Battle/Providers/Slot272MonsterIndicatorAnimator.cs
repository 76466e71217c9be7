/*
 * Animates the monster info panel: the panel itself, and inside it the value text, the name and a
 * disappear effect. Nodes are found lazily, the children under "monsterInfo" and the text under
 * "monsterValue", so the scene must exist by the first call. Showing a value sets the text first
 * and then starts three animations together; hiding starts their counterparts.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Slot.Scene;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Providers
{
    internal class Slot272MonsterIndicatorAnimator
    {
        private readonly IFramePulse _framePulse;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly Lazy<AbstractNode> _indicator;
        private readonly Lazy<AbstractNode> _indicatorValue;
        private readonly Lazy<AbstractNode> _indicatorName;
        private readonly Lazy<AbstractNode> _indicatorValueEffect;
        private readonly Lazy<AbstractTextRendererNode> _indicatorValueText;

        public Slot272MonsterIndicatorAnimator(IFramePulse framePulse, ISlotSceneProvider slotSceneProvider)
        {
            _framePulse = framePulse;
            _slotSceneProvider = slotSceneProvider;
            _indicator = new Lazy<AbstractNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>("monsterInfo"));
            // Each child lookup goes through _indicator.Value, so the first access also resolves
            // the panel.
            _indicatorValue = new Lazy<AbstractNode>(() => _indicator.Value.FindById<AbstractNode>("monsterValue"));
            _indicatorName = new Lazy<AbstractNode>(() => _indicator.Value.FindById<AbstractNode>("monsterName"));
            _indicatorValueEffect = new Lazy<AbstractNode>(() => _indicator.Value.FindById<AbstractNode>("effectValueDisappear"));
            _indicatorValueText = new Lazy<AbstractTextRendererNode>(() => _indicatorValue.Value.FindById<AbstractTextRendererNode>("value"));
        }

        private Task StartAnimationAsync(AbstractNode scene, string state, CancellationToken token)
        {
            var action = scene.GetAnimation(state);

            return _framePulse.StartActionAsync(action, token);
        }

        public Task ShowIndicatorAsync(CancellationToken token)
        {
            return StartAnimationAsync(_indicator.Value, "show", token);
        }

        public Task HideIndicatorAsync(CancellationToken token)
        {
            return StartAnimationAsync(_indicator.Value, "hide", token);
        }

        public Task ShowIndicatorValueAsync(int id, double prize, CancellationToken token)
        {
            // The text is set before the animations start, so the value is already shown when it
            // appears.
            _indicatorValueText.Value.TextRenderer.Text = prize.ToCommaSeparatedString();
            return Task.WhenAll(
                StartAnimationAsync(_indicatorValue.Value, "show", token),
                StartAnimationAsync(_indicatorName.Value, $"monsterName{id}", token),
                StartAnimationAsync(_indicatorValueEffect.Value, "hide", token)
                );
        }

        public Task HideIndicatorValueAsync(CancellationToken token)
        {
            return Task.WhenAll(            
                StartAnimationAsync(_indicatorValue.Value, "hide", token),
                StartAnimationAsync(_indicatorName.Value, "hide", token),
                StartAnimationAsync(_indicatorValueEffect.Value, "anim", token)
                );
        }
    }
}
