/*
 * Start-of-spin action that restores the expandable-reel layout before the normal spin begins.
 * Every reel is reset to scale key 0, the visible entity positions return to the engine's default,
 * the scene returns to the baseline scale, and then the base start-spin runs.
 */
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Lines;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using static Monosyne.Actions.ActionInterface;

namespace TelmeRia.Slot.Slot.Slot146.ExpandableReel
{
    internal class ExpandableReelStartSpinAction : StartSpinAction
    {
        private readonly IExpandableReelScaleBgComponent _scale;
        private readonly IExpandableReelOperation _operation;
        private readonly ExpandableReelReelEngine _engine;

        private readonly int[] _defaultScales;
        private readonly int _reelOffset;

        public ExpandableReelStartSpinAction(ReelEngine engine, IReelAnimationActivator anticipatorActivator, IAnticipationConfig config, IReelsLinesObject lineRenderer, 
            ISoundPlayerWrapper sound, ISpinConfig spinConfig, IExpandableReelScaleBgComponent scale, IExpandableReelOperation operation,
            int reelOffset) : base(engine, anticipatorActivator, config, lineRenderer, sound, spinConfig)
        {
            // The cast throws for any other engine type. The render system and default visible
            // positions are only reachable through this engine.
            _engine = (ExpandableReelReelEngine)engine;
            _scale = scale;
            _operation = operation;

            // A new int array is all zeros, so each reel is reset to scale key 0, the baseline
            // factor.
            _defaultScales = new int[_engine.ReelConfig.ReelCount];
            _reelOffset = reelOffset;
        }

        protected override AbstractIntervalAction Build() => new SequenceInterval(
            _scale.ScaleReels(_defaultScales.ToList()),
            new FuncIntervalAction(() =>
            {
                _scale.ScaleScene();
                // Restores the default visible positions right after the reels shrink back, so the
                // next spin draws the default rows before the base action starts.
                _engine.GetRenderSystem.VisibleEntitiesPositions = _operation.ChangeVisibleEntities(_engine.DefaultVisiblePosition(), _engine.ReelConfig.LineCount, _engine.ReelConfig.SymbolSize, _reelOffset);
            }),_scale.ScaleScene(), base.Build());
    }
}
