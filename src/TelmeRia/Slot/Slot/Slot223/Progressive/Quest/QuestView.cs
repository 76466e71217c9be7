/*
 * Plays animations and sets text for one quest scene, which holds a "girl" and a "wild" sub-node.
 * The constructor gathers matching lamps, tier effects, counter animations, reel labels and
 * progress labels from both sub-nodes, so every update shows on both. Methods without Async start
 * their actions through an activator provider and return at once. The Async methods run the action
 * through the scene's FramePulse and return a task that completes when the action ends. Lamp
 * changes raise QuestChanged and run the caller's callbacks halfway through the lamp animation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ContentSystem.ContentCoreComponents;
using TelmeRia.Shared;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.Slot.Slot223.Animations;
using TelmeRia.Slot.SlotCommon.Slot223;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot223.Progressive.Quest
{
    internal class QuestView
    {
        private readonly AbstractNode _scene;
        private readonly Slot125ActionActivatorProvider _actionActivatorProvider;

        /// <summary>
        /// The {0} placeholders take a lamp or tier index; for example LampActivateTemplate with 2
        /// gives "step_2_static".
        /// </summary>
        private const string LampName = "light_indicator_{0}";
        private const string ReelsName = "reels_numbers";
        private const string ProgressName = "collect_symbols_txt";
        private const string LampActivateTemplate = "step_{0}_static";
        private const string LampChangeTemplate = "step_{0}_anim";
        private const string LampLoseTemplate = "step_{0}_lose";
        private const string LampChangeNoAnimationTemplate = "step_{0}_transition";
        private const string TierActivateTemplate = "tier_{0}";
        private const string TierEffectName = "tier_decor";
        private const string CounterUpdateName = "counters_update_anim";
        /// <summary>
        /// Filled with current and total, so 3 and 10 show as "3/10".
        /// </summary>
        private const string ProgressTemplate = "{0}/{1}";

        /// <summary>
        /// Always the girl node first, then the wild node; the lamp, effect, counter and text lists
        /// below follow the same order.
        /// </summary>
        private readonly List<AbstractNode> _girlAndWild = new List<AbstractNode>();
        private readonly List<AbstractNode> _lamps = new List<AbstractNode>();
        private readonly List<AbstractNode> _tierEffects = new List<AbstractNode>();
        private readonly List<AbstractNode> _progressUpdateAnimations = new List<AbstractNode>();
        private readonly List<AbstractTextRendererNode> _reelsNumbers = new List<AbstractTextRendererNode>();
        private readonly List<AbstractTextRendererNode> _progress = new List<AbstractTextRendererNode>();

        public event Action QuestChanged;

        public QuestView(AbstractNode scene, IFramePulse framePulse)
        {
            _scene = scene;

            var girl = scene.FindById<AbstractNode>("girl");
            _girlAndWild.Add(girl);
            var wild = scene.FindById<AbstractNode>("wild");
            _girlAndWild.Add(wild);

            // LampName is passed unformatted as the search pattern, and girl's lamps come before
            // wild's, so the list's length depends on the scene content.
            _lamps.AddRange(girl.FindAllByPattern<AbstractNode>(LampName));
            _lamps.AddRange(wild.FindAllByPattern<AbstractNode>(LampName));

            _tierEffects.Add(girl.FindById<AbstractNode>(TierEffectName));
            _tierEffects.Add(wild.FindById<AbstractNode>(TierEffectName));

            _progressUpdateAnimations.Add(girl.FindById<AbstractNode>(CounterUpdateName));
            _progressUpdateAnimations.Add(wild.FindById<AbstractNode>(CounterUpdateName));

            _reelsNumbers.Add(girl.FindById<AbstractTextRendererNode>(ReelsName));
            _reelsNumbers.Add(wild.FindById<AbstractTextRendererNode>(ReelsName));

            _progress.Add(girl.FindById<AbstractTextRendererNode>(ProgressName));
            _progress.Add(wild.FindById<AbstractTextRendererNode>(ProgressName));

            // Used for fire-and-forget starts that callers never await.
            _actionActivatorProvider = new Slot125ActionActivatorProvider(framePulse);
        }

        /// <summary>
        /// The challenge, static and optional dimmed animations play one after another as a single
        /// sequence, and the method does not wait for them.
        /// </summary>
        public void ActivateQuest(QuestType questType, bool isDimmed)
        {
            var actions = new List<AbstractIntervalAction>();
            actions.Add(_scene.GetAnimation(questType == QuestType.Girl ? "girl_challenge" : "wild_challenge"));
            actions.Add(_scene.GetAnimation(questType == QuestType.Girl ? "girl_static" : "wild_static"));
            if (isDimmed)
            {
                actions.Add(questType == QuestType.Girl
                    ? _scene.GetAnimation("girl_dimmed")
                    : _scene.GetAnimation("wild_dimmed"));
            }

            _actionActivatorProvider.StartAction(new SequenceInterval(actions));
        }

        /// <summary>
        /// The task completes when the transition animation on the quest scene finishes.
        /// </summary>
        public Task ActivateQuestAsync(QuestType type)
        {
            return _scene.Game.FramePulse.StartActionAsync(
                _scene.GetAnimation(type == QuestType.Girl ? "transition_to_girl" : "transition_to_wild"));
        }

        /// <summary>
        /// The step state animation is started on the girl and wild nodes themselves, not on the
        /// individual lamp nodes.
        /// </summary>
        public void ActivateLamp(int lampIndex)
        {
            _girlAndWild.ForEach(x =>
                _actionActivatorProvider.StartAction(x.GetAnimation(string.Format(LampActivateTemplate, lampIndex))));
        }

        public Task ActivateLampAsync(int lampIndex, params Action[] updateActions)
        {
            return ActivateLampAsync(lampIndex, LampChangeTemplate, updateActions);
        }

        public Task ActivateLampWithoutAnimationAsync(int lampIndex, params Action[] updateActions)
        {
            return ActivateLampAsync(lampIndex, LampChangeNoAnimationTemplate, updateActions);
        }

        /// <summary>
        /// Runs the lamp state animation on both nodes alongside a sequence that waits half of that
        /// animation's duration, raises QuestChanged, and then invokes updateActions in order. With
        /// an 800 ms lamp animation, the event and callbacks fire at 400 ms, and the task completes
        /// once the whole parallel group has finished.
        /// </summary>
        private Task ActivateLampAsync(int lampIndex, string stateTemplate, Action[] updateActions)
        {
            var animptionInterval = new ParallelInterval(_girlAndWild.Select(x=>x.GetAnimation(string.Format(stateTemplate, lampIndex))).ToList());

            var sequenceInterval = new SequenceInterval(
                new DelayAction(animptionInterval.DurationInMilliseconds / 2.0f),
                new FuncIntervalAction(() => { QuestChanged?.Invoke(); }),
                new FuncIntervalAction(() => { updateActions.ForEach(x => x()); })
            );

            var intervalAction = new ParallelInterval(animptionInterval, sequenceInterval);
            return _scene.Game.FramePulse.StartActionAsync(intervalAction);
        }

        /// <summary>
        /// A win plays only the win animation: no lamp state changes, QuestChanged is not raised
        /// and updateActions are not invoked. A loss plays the lose animation together with the
        /// lamp's lose state, so the event and callbacks fire midway through that lamp animation.
        /// </summary>
        public Task EndTierAsync(int lampIndex, QuestType questType, TierWinType tierWinType, params Action[] updateActions)
        {
            if (tierWinType == TierWinType.Win)
            {
                return _scene.Game.FramePulse.StartActionAsync(
                    _scene.GetAnimation(questType == QuestType.Girl ? "girl_win" : "wild_win"));
            }

            return Task.WhenAll(
                _scene.Game.FramePulse.StartActionAsync(
                    _scene.GetAnimation(questType == QuestType.Girl ? "girl_lose" : "wild_lose")),
                ActivateLampAsync(lampIndex, LampLoseTemplate, updateActions));
        }

        /// <summary>
        /// Every lamp plays tier_{index}. The tier effects play the same animation, or "hide" when
        /// dimmed, so index 1 with no dimming sends "tier_1" to all of them.
        /// </summary>
        private AbstractIntervalAction GetTierChangeAnimation(int index, bool isDimmed)
        {
            var animations = _lamps.Select(x => x.GetAnimation(string.Format(TierActivateTemplate, index))).ToList();
            var effects = _tierEffects
                .Select(x => x.GetAnimation(isDimmed ? "hide" : string.Format(TierActivateTemplate, index))).ToList();
            return new ParallelInterval(animations.Concat(effects).ToList());
        }

        public void ActivateTier(int index, bool isDimmed)
        {
            _actionActivatorProvider.StartAction(GetTierChangeAnimation(index, isDimmed));
        }

        public Task ActivateTierAsync(int index)
        {
            return _scene.Game.FramePulse.StartActionAsync(GetTierChangeAnimation(index, false));
        }

        /// <summary>
        /// Starts "show" on both counter nodes without waiting for them to finish.
        /// </summary>
        public void ShowProgressUpdate()
        {
            _progressUpdateAnimations.ForEach(x => _actionActivatorProvider.StartAction(x.GetAnimation("show")));
        }

        /// <summary>
        /// Both progress labels receive the same text, for example "5/12" for current 5 and total
        /// 12.
        /// </summary>
        public void SetProgress(int current, int total)
        {
            _progress.ForEach(x => x.TextRenderer.Text = string.Format(ProgressTemplate, current, total));
        }

        /// <summary>
        /// The reels string is shown as given, with no formatting, on both labels.
        /// </summary>
        public void SetReels(string reels)
        {
            _reelsNumbers.ForEach(x => x.TextRenderer.Text = reels);
        }
    }
}
