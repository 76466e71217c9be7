/*
 * Builds this slot's reel action sequences on top of the base builder. On a respin, the spin-start
 * plan plays the princess component's respin sound instead of using the base plan. After the reels
 * stop, a princess step is inserted into the win sequences, running the animation and then waiting
 * its duration, whenever the princess component asks for a big princess icon. The _firstEnter flag
 * starts true and is cleared by the first BuildStartSpinPlan call; until then ContainsReel reports
 * no reels and the regular line sequence leaves out the princess step. Any wild icon on screen
 * forces win-line handling on.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot74
{
    internal class Slot74ActionPlanBuilder : BaseActionPlanBuilder
    {
        private Slot74PrincessComponent _princessComponent;

        private Slot74LineAnimationComponent _lineAnimationComponent;

        /// <summary>
        /// Stays true until the first call to BuildStartSpinPlan and gates ContainsReel and the
        /// princess step in MakeRegularLineSequenceActions.
        /// </summary>
        private bool _firstEnter = true;

        public Slot74ActionPlanBuilder(ReelEngine engine, ILineModel lineModel,
            IReelsLinesObject lineRenderer, string animationName,
            IList<IReelAnimationActivator> anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator,
            List<IconDescr> wildIcons, IWildEnumerator wildEnumerator, Slot74PrincessComponent princessComponent, Slot74LineAnimationComponent lineAnimationComponent)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator)
        {
            _lineAnimationComponent = lineAnimationComponent;
            _princessComponent = princessComponent;
        }

        public override AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig)
        {
            // Cleared before the respin check, so a normal spin also ends the first-enter state.
            _firstEnter = false;
            if(!_princessComponent.IsReSpin)
                return base.BuildStartSpinPlan(config, sounds, anticipatorConfig);
                
            // Respin order: stop wild and anticipator animations, clear the drawn lines, play the
            // respin sound, then start the reels with the configured delay, speed and
            // acceleration.
            var actions = new AbstractIntervalAction[]
            {
                BuildStopWildPlan(),
                BuildStopAnticipatorAnimations(anticipatorConfig),
                ActionPlans.Line.ClearLines(lineRenderer),
                new FuncIntervalAction(() =>
                {
                    _princessComponent.PlayReSpinSound();
                }),
                ActionPlans.Spin.SpinStart(Engine, config.SpinStartDelay, new Vector2D(0f, config.SpinSpeed), config.AccelerationDuration),
            };
            return new SequenceInterval(actions);
        }

        protected override AnimationLinesDataItem MakeExcludedLineDataItem(Line winLine, List<List<int>> viewReels, int wildIconIndex = -1)
        {
            var item = new AnimationLinesDataItem();
            foreach (int displayIndex in winLine.IconsIndexes)
            {
                // Display indexes run row by row across the reels: with reelCount 5, index 12
                // gives reel 2, row 2.
                int reelIndex = displayIndex % reelCount;
                int iconIndex = displayIndex / reelCount;
                int iconId = viewReels[reelIndex][iconIndex];
                int sizeIcon = viewReels[reelIndex].Count;
                // An icon counts as part of a wild line only when it is the wild id and its reel
                // shows exactly WildSize icons; such icons get false as the last IconIndex
                // argument, all others true.
                bool isWildLine = iconId == wildIconIndex && WildEnumerator.WildSize == sizeIcon;
                item.IconsBatch.Add(new IconIndex(reelIndex, iconIndex, iconId, !isWildLine));
            }
            return item;
        }

        protected override bool ContainsReel(List<Line> winLines, List<List<int>> viewReels, int reel, List<int> wildIndxes)
        {
            // Before the first spin has started, no reel is reported.
            if (_firstEnter) return false;
            foreach (var icon in WildIcons)
            {
                // A reel is reported when any visible icon on it matches any wild icon; winLines
                // and wildIndxes are not consulted.
                if (viewReels[reel].Exists(item => icon.IconIndex == item)) return true;
            }
            return false;
        }

        protected override List<int> GetWildIndexes(int lineIndex, int lineCount)
        {
            // Always 0, 1, 2, 3, whatever lineIndex and lineCount are.
            return Enumerable.Range(0, 4).ToList();
        }

        protected override bool CheckWinLinesEnabled(List<Line> winLines, List<List<int>> viewReels)
        {
            // A wild icon on any reel enables win lines outright; only when there is none does the
            // base check decide.
            foreach (var icon in WildIcons)
            {
                for (var i = 0; i < viewReels.Count; i++)
                {
                    if (viewReels[i].Exists(item => icon.IconIndex == item)) return true;
                }
            }
            return base.CheckWinLinesEnabled(winLines, viewReels);
        }

        protected override List<AbstractIntervalAction> MakeSequenceActions(List<List<int>> viewReels, List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds,
            AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds, int blinkIterations)
        {
            var actions = base.MakeSequenceActions(viewReels, startWilds, stopWilds, data, config, sounds, blinkIterations);
            // Princess step goes at index 1; if this is not a respin, the stop-sound step is then
            // inserted at 1 too, pushing it to 2, giving base[0], stop sound, princess, base[1],
            // and so on.
            actions.Insert(1, new ParallelInterval(MakePrincessActions(viewReels)));
            if(!_princessComponent.IsReSpin)
              actions.Insert(1, new FuncIntervalAction(() =>
              {
                  _princessComponent.StopReSpinSound();
              }));
            return actions;
        }

        protected override List<AbstractIntervalAction> MakeCustomSequenceActions(List<List<int>> viewReels, List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds,
            AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds, int blinkIterations)
        {
            var actions = base.MakeCustomSequenceActions(viewReels, startWilds, stopWilds, data, config, sounds, blinkIterations);
            // Same pattern as MakeSequenceActions but at index 2: base[0], base[1], stop sound
            // (when not a respin), princess, then the rest.
            actions.Insert(2, new ParallelInterval(MakePrincessActions(viewReels)));
            if(!_princessComponent.IsReSpin)
              actions.Insert(2, new FuncIntervalAction(() =>
              {
                  _princessComponent.StopReSpinSound();
              }));
            return actions;
        }

        protected override List<AbstractIntervalAction> MakeRegularLineSequenceActions(List<List<int>> viewReels, List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds,
            AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds, int blinkIterations)
        {
            var actions = new List<AbstractIntervalAction>();

            /*
            * Запускаем анимацию вайлдов,
            * Повторяем анимации линий
            * Воспрозводим звуки,
            * Останавливаем анимацию вайлдов.
            */
            actions.Add(new ParallelInterval(startWilds));
            // Line animations, line sounds and stopping the respin sound run side by side between
            // starting and stopping the wild animations.
            actions.Add(new ParallelInterval(
                new RepeatInterval(Slot74ActionPlans.Line.StartLineAnimations(_lineAnimationComponent, Engine, lineRenderer, data, animationName,
                    config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator), 0),
            //* Звук на линиях выигрышных иконок
            Slot74ActionPlans.Sounds.StartLineSound(Engine, data, animationName, config.BlinkDuration,
                blinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator),                
            new FuncIntervalAction(() =>
            {
                _princessComponent.StopReSpinSound();
            })));
            actions.Add(new ParallelInterval(stopWilds));
            
            // Only after the first spin has started, the princess step is placed between the wild
            // start and the line animations.
            if(!_firstEnter)
                actions.Insert(1, new ParallelInterval(MakePrincessActions(viewReels)));
            return actions;
        }

        /// <summary>
        /// Returns an empty list when the component is null or no big princess icon is needed, so
        /// callers still wrap it in a ParallelInterval.
        /// </summary>
        private List<AbstractIntervalAction> MakePrincessActions(List<List<int>> viewReels)
        {
            var list = new List<AbstractIntervalAction>();
            if(_princessComponent != null && _princessComponent.IsBigPrincessIconNeed(viewReels))
            {
                list.Add(new FuncIntervalAction(() =>
                {
                    _princessComponent.RunPrincessAnimation(viewReels);
                }));

                // The function action only starts the animation, so this delay makes the sequence
                // wait for its length before going on.
                list.Add(ActionPlans.Delay(_princessComponent.PrincessAnimationDuration()));
            }
            return list;
        }
    }
}
