/*
 * Builds the interval-action plans for this slot's anticipated reel stop and its win-line
 * animations, on top of the long-icon plan builder. The constructor finds three holder nodes in
 * the slot scene and keeps two draw orders. The scatter animation switches to the icon holder's
 * draw order before it plays and puts the normal one back afterwards. The anticipated stop is
 * handed to MermaidFantasyAnticipatorAnimation and then fades out the start-spin sound. Regular
 * line animations receive GetCorrectLongIconLine as a callback, so each long icon resolves to the
 * row it starts on. The component class builds the builder with the scene captured in Load, so
 * Load must run before ProcessEnvironment.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.Difficulty;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.LongIcons;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot90
{
    class MermaidFantasyActionPlanBuilder : LongIconsActionPlanBuilder
    {
        /// <summary>
        /// Draw order of the anim-icons holder at construction time, restored after every scatter
        /// animation.
        /// </summary>
        private readonly int _normalAnimDrawOrder;
        /// <summary>
        /// Draw order of the icons holder, given to the anim holder while a scatter animation
        /// plays.
        /// </summary>
        private readonly int _scatterAnimDrawOrder;
        /// <summary>
        /// Holder node whose DrawOrder is changed at play time by the scatter plan's actions.
        /// </summary>
        private readonly ControlNode _animHolder;
        /// <summary>
        /// Component index used to read the drawable id from a stopped reel entity in
        /// GetCorrectLongIconLine.
        /// </summary>
        private readonly Monosyne.Entities.Index _drawableIndex;
        public MermaidFantasyActionPlanBuilder(
               ReelEngine engine,
               ILineModel lineModel,
               IReelsLinesObject lineRenderer,
               string animationName,
               IList<IReelAnimationActivator> anticipatorActivator,
               IReelAnimationActivator wildActivator,
               IReelAnimationActivator featureActivator,
               List<IconDescr> wildIcons,
               IWildEnumerator wildEnumerator,
               List<IconDescr> longsIcons,
               GameComponent slotScene)
            : base(engine,
                lineModel,
                lineRenderer,
                animationName,
                anticipatorActivator,
                wildActivator,
                featureActivator,
                wildIcons,
                wildEnumerator,
                longsIcons)
        {
            _animHolder = slotScene.BfSearch<ControlNode>("anim_icons_holder");
            var iconsHolder = slotScene.BfSearch<ControlNode>("icons_holder");
            var linHolder = slotScene.BfSearch<ControlNode>("lines_holder");
            _normalAnimDrawOrder = _animHolder.DrawOrder;
            _scatterAnimDrawOrder = iconsHolder.DrawOrder;
            // Places the lines holder one step below the anim-icons holder, so win lines sit just
            // under animated icons at their normal order.
            linHolder.DrawOrder = _normalAnimDrawOrder - 1;
            _drawableIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
        }

        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(
                List<List<int>> viewReels,
                IAnticipationConfig config,
                ISpinConfig spinConfig,
                IReelSoundModel sounds)
        {
            // The anticipation stop sequence has to finish completely before the start-spin sound
            // fades out.
            return new SequenceInterval(
                new List<AbstractIntervalAction>
                {
                    MermaidFantasyAnticipatorAnimation.AnticipationSpinStop(
                        Engine,
                        viewReels,
                        config,
                        spinConfig,
                        anticipatorActivator,
                        sounds),
                    ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())
                });
        }

        /// <summary>
        /// Shows the scatter win: ordinary pay lines in one batch and the scatter icons in another,
        /// both played through MakeCustomSequenceActions, wrapped by draw-order swaps on the anim
        /// holder.
        /// </summary>
        public override AbstractIntervalAction BuildScatterLineAnimation(
            List<Line> winLines,
            List<List<int>> viewReels,
            ISpinConfig config,
            IAnticipationConfig anticipatorConfig,
            IReelSoundModel sounds)
        {
            AnimationLinesData data = new AnimationLinesData();
            AnimationLinesDataItem scatterOrdinaryLinesData = new AnimationLinesDataItem();
            foreach (var line in winLines)
            {
                // Line index 0 marks the scatter win, while other indexes are one-based, so they
                // are shifted down by one to fetch the line geometry.
                if (line.LineIndex != 0)
                {
                    scatterOrdinaryLinesData.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
                }
            }
            data.Add(scatterOrdinaryLinesData);
            // Only the first entry with line index 0 is used, and its IconsIndexes are flat cell
            // numbers.
            var ordinaryIcon = winLines
                .Where(l => l.LineIndex == 0)
                .Select(l => l.IconsIndexes)
                .FirstOrDefault();
            var scatterOrdinaryIcons = new AnimationLinesDataItem();
            if (ordinaryIcon != null)
            {
                foreach (var icon in ordinaryIcon)
                {
                    // Cell numbers run row by row: with reelCount 5, cell 12 gives reel 2 and row
                    // 2.
                    int reel = icon % reelCount;
                    int row = icon / reelCount;
                    int index = viewReels[reel][row];
                    // On row 0 or row 4, when the cell below does not hold drawable id 1, the icon
                    // is moved up one row before it is queued.
                    if (row == 4 || row == 0)
                    {
                        if (viewReels[reel][row + 1] != 1)
                        {
                            row--;
                        }
                    }

                    scatterOrdinaryIcons.IconsBatch.Add(new IconIndex(reel, row, index, true));
                }
            }
            data.Add(scatterOrdinaryIcons);
            var scatterAnimation = new SequenceInterval(
                MakeCustomSequenceActions(
                    viewReels,
                    new List<AbstractIntervalAction>(),
                    new List<AbstractIntervalAction>(),
                    data,
                    config,
                    sounds,
                    config.BlinkIterations));
            // Both draw-order actions are allowed in optimized playback, so the holder's order
            // still changes and is restored when animations are skipped.
            var renderOwnerChange = new FuncIntervalAction(
                () => _animHolder.DrawOrder = _scatterAnimDrawOrder,
                allowPlayInOptimized: true);
            var restoreDrawOrder = new FuncIntervalAction(
                () => _animHolder.DrawOrder = _normalAnimDrawOrder,
                allowPlayInOptimized: true);
            // The restore step comes last, so the anim holder returns to its normal layer once the
            // scatter animation is over.
            return new SequenceInterval(renderOwnerChange, scatterAnimation, restoreDrawOrder);
        }

        /// <summary>
        /// Lays out three steps in order: start every wild animation, then play the long-icon line
        /// blinks alongside the line sounds, then stop every wild.
        /// </summary>
        protected override List<AbstractIntervalAction> MakeRegularLineSequenceActions(
                List<List<int>> viewReels,
                List<AbstractIntervalAction> startWilds,
                List<AbstractIntervalAction> stopWilds,
                AnimationLinesData data,
                ISpinConfig config,
                IReelSoundModel sounds,
                int blinkIterations)
        {
            var result = new List<AbstractIntervalAction>();
            result.Add(new ParallelInterval(startWilds));
            // The blink uses config.BlinkIterations while the sound uses the blinkIterations
            // argument, so callers can make the two differ.
            result.Add(new ParallelInterval(
                new RepeatInterval(
                    LongIconsLineAnimations.StartLineAnimations(
                        Engine,
                        lineRenderer,
                        data,
                        animationName,
                        config.BlinkDuration,
                        config.BlinkIterations,
                        WildIcons,
                        viewReels,
                        wildActivator,
                        _longsIconsIndexes,
                        _longsIcons,
                        GetCorrectLongIconLine), 0),
                ActionPlans.Sounds.StartLineSound(
                    Engine,
                    data,
                    animationName,
                    config.BlinkDuration,
                    blinkIterations,
                    sounds,
                    WildIcons,
                    WildEnumerator,
                    viewReels,
                    wildActivator)));
            result.Add(new ParallelInterval(stopWilds));

            return result;
        }

        /// <summary>
        /// Returns the row on which a long icon starts. When the visible reel is all one drawable,
        /// the start is worked out from the stopped entity; otherwise the shared LongIconLineUtils
        /// calculation is used.
        /// </summary>
        public int GetCorrectLongIconLine(IconIndex icon, int iconIndex, int rowIndex, int iconLength, List<int> viewReel)
        {
            // A reel showing only this icon's drawable means one long icon fills the whole view,
            // so its start cannot be found from the visible cells alone.
            if (viewReel.All(ri => ri == icon.DrawableIndex))
            {
                var stoped = Engine.GetStopedEntity(icon.Reel, icon.Line);
                var stopedDrawId = stoped.Get<int>(_drawableIndex);
                return icon.Line - (stopedDrawId - LongIconLineUtils.GetLongIconIndex(icon.DrawableIndex));
            }
            else
            {
                return LongIconLineUtils.GetCorrectLongIconLine(icon.DrawableIndex, icon.Line, iconLength, viewReel);
            }
        }
    }

    /// <summary>
    /// Environment component that puts MermaidFantasyActionPlanBuilder in place as the machine's
    /// action plan builder.
    /// </summary>
    class MermaidFantasyActionPlanBuilderComponent : BaseActionPlanBuilderComponent
    {
        private GameComponent _slotScene;
        public override void Load(LoadContext context)
        {
            base.Load(context);
            // The scene is kept here because ProcessEnvironment needs it later to look up the
            // holder nodes.
            _slotScene = context.Scene;
        }
        public override void ProcessEnvironment()
        {
            MachineEnvironment.AbstractActionPlanBuilder = new MermaidFantasyActionPlanBuilder(
                MachineEnvironment.ReelEngine,
                MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject,
                MachineEnvironment.AnimationName,
                MachineEnvironment.AnticipatorActivator,
                MachineEnvironment.WildActivator,
                MachineEnvironment.FeatureActivator,
                _graphicsSlotParams.WildIcons,
                _graphicsSlotParams.WildEnumerator,
                _graphicsSlotParams.LongIcons,
                _slotScene);
        }
    }
}
