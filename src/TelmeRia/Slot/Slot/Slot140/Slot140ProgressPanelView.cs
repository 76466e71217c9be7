/*
 * Drives the Slot140 progress panel. When progression icons land, each one plays its animation, is
 * swapped to the substitute icon, and launches a ball that flies from its cell to the pearl
 * target. Then the counter text and the bar update. Initialize must run before the other methods,
 * because it finds the fly target, the coin texts and the sounds. IncrementProgress splits the
 * icons into waves no larger than the ball pool and plays each wave's flights in parallel. When
 * value equals size, it ends with the full sound and the prize's big_win state. BonusFinished
 * applies the final numbers at once, with no flights.
 */
using System;
using TelmeRia.Core.BaseGame;
using System.Threading.Tasks;
using TelmeRia.Core.Utils.Async;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Slot.Slot129.ProgressPanel;
using ContentSystem;
using ContentSystem.Scenes;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Utils.Machines;
using Monosyne;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Tools;
using Monosyne.Utils;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Core;
using Monosyne.Scene.Common;

namespace TelmeRia.Slot.Slot.Slot140
{
    using System.Collections.Generic;

    internal class Slot140ProgressPanelView : Slot129ProgressPanelView
    {
        private const string FlyTargetName = "pearl_center";
        /// <summary>
        /// Each ball waits WaitFlyingItemTime before it appears and then flies for
        /// FlyingItemDuration. The prize cue of each wave therefore waits for their sum, 1133 ms.
        /// </summary>
        private const int FlyingItemDuration = 333;
        private const int WaitFlyingItemTime = 800;

        private AbstractNode _flyTarget;
        private SoundPlayerNode _progressiveAddSound;
        private SoundPlayerNode _progressiveFullSound;
        private SoundPlayerNode _startFlyingObjectSound;
        private SoundPlayerNode _flyingObjectSound;

        /// <summary>
        /// Holds every coin text node with that name in the panel, and SetCoinsText writes the same
        /// string to each of them.
        /// </summary>
        private List<BitmapTextNode> _coinsTxtList;

        protected override string PrizeName => "chest";
        protected override GameComponent TargetToFly => _flyTarget;

        public Slot140ProgressPanelView(
            IEventAggregator eventAggregator,
            int progressionIconId,
            int progressionSubstituteIconId)
            : base(eventAggregator, progressionIconId, progressionSubstituteIconId)
        {
        }

        public override void Initialize(ProgressPanelViewParameters parameters)
        {
            base.Initialize(parameters);
            _flyTarget = parameters.GameScene.FindById<AbstractNode>(FlyTargetName);
            _coinsTxtList = Panel.FindAllById<BitmapTextNode>(CoinsTextName);
            _progressiveAddSound = parameters.SoundsScene.FindById<AbstractNode>("progr_add").GetSound();
            _progressiveFullSound = parameters.SoundsScene.FindById<AbstractNode>("progr_full").GetSound();
            _startFlyingObjectSound = parameters.SoundsScene.FindById<AbstractNode>("pearl_fly").GetSound();
            _flyingObjectSound = parameters.SoundsScene.FindById<AbstractNode>("pearl_hit").GetSound();
        }

        protected override void InitializeProgressBalls(GameComponent gameScene)
        {
            // Finds a node named ProgressBallsName, moves up to its root, and collects every node
            // with that name from there, so the balls need not share one parent.
            ProgressBalls = gameScene.FindById<AbstractNode>(ProgressBallsName).Root
                .FindAllById<AbstractNode>(ProgressBallsName).ToArray();
        }

        protected override void SetCoinsText(double coins)
        {
            // Before Initialize the list is null and nothing is written.
            _coinsTxtList?.ForEach(txt => txt.TextRenderer.Text = ChangeCoinsView(coins));
        }

        /// <summary>
        /// value is the progress after these icons and size is the target. A null or empty icons
        /// list skips every flight and queues only the coin text, the bar and possibly the
        /// full-progress steps.
        /// </summary>
        public override Task IncrementProgress(int value, int size, double coins, List<IconIndex> icons)
        {
            var actions = new List<AbstractIntervalAction>
            {
                new FuncIntervalAction(() => SetCoinsText(coins))
            };

            int index = 0;
            while (icons != null && index < icons.Count)
            {
                // With index still 0, the popup-opened message is queued ahead of the first wave.
                if (index == 0)
                {
                    actions.Add(
                        new FuncIntervalAction(() => _eventAggregator.SendMessageAsync(new SlotEvents.PopupIsOpened()))
                    );
                }

                var flyActions = new List<AbstractIntervalAction>();
                // Pairs icons with balls in order until either runs out. For example, 5 icons and
                // 3 balls give waves of 3 and 2, and the second wave reuses balls 0 and 1.
                for (var ballIndex = 0;
                     ballIndex < ProgressBalls.Length && index < icons.Count;
                     ballIndex++, index++)
                {
                    var icon = icons[index];
                    var ball = ProgressBalls[ballIndex];
                    flyActions.Add(GetFlyBallAction(icon, ball));
                }

                if (flyActions.Count > 0)
                {
                    // The sounds and the prize cue run in parallel with that wave's flights.
                    flyActions.Add(GetStartFlyingSoundsAction());
                    flyActions.Add(new SequenceInterval(
                        new EmptyIntervalAction(WaitFlyingItemTime + FlyingItemDuration),
                        new FuncIntervalAction(() =>
                        {
                            // value and size are fixed for the whole call. When this call fills
                            // the bar, the per-wave "win" cue is skipped, and big_win plays after
                            // all waves instead.
                            if (value != size)
                            {
                                Prize.PostStateMachineEvent("win");
                                _progressiveAddSound.Play();
                            }
                        })
                    ));
                }

                // The step shows the progress reached after this wave. For example, with value 7
                // and 5 icons, it is 7 - 5 + 3 = 5 after a wave of 3 and then 7 after the next
                // wave.
                var step = value - icons.Count + index;
                actions.Add(new ParallelInterval(flyActions));
                actions.Add(new FuncIntervalAction(() => SetValueText(step, size)));
            }

            // The bar moves once, after all waves, while the value text above changes per wave.
            actions.Add(new FuncIntervalAction(() => this.Progress.GetNumeric().SetValues(0, value, size + 1)));
            actions.Add(GetStopFlyingObjectsSoundsAction());
            if (value == size)
            {
                actions.Add(
                    new FuncIntervalAction(() => _progressiveFullSound.Play())
                );
                actions.Add(Prize.PostStateMachineEventAndWait("big_win"));
            }

            // The returned task completes when the launcher has run the whole list.
            return ActionLauncher.StartActionsAsync(actions);
        }

        protected override AbstractIntervalAction GetFlyBallAction(IconIndex icon, GameComponent progressBall)
        {
            // When no stopped entity exists at the cell, a zero-length action is returned, so the
            // wave simply has no flight for that icon.
            var entity = this.MachineEnvironment.ReelEngine.GetStopedEntity(icon.Reel, icon.Line);
            if (entity != null)
                return new ParallelInterval(
                    GetIconAction(entity),
                    new SequenceInterval(
                        new EmptyIntervalAction(WaitFlyingItemTime),
                        new FuncIntervalAction(() =>
                        {
                            // The ball is moved to the icon only after the 800 ms wait, which lets
                            // the icon animation running in parallel play first.
                            progressBall.GetTransformModel().Position = MachineEnvironment.ReelEngine.GetIconMiddlePosition(entity);
                            progressBall.PostStateMachineEvent("show");
                        }),
                        new MoveToObjectV3((AbstractNode)progressBall, (AbstractNode)TargetToFly) { DurationInMilliseconds = FlyingItemDuration }
                            .WithInterpolateFunction(Vector2D.LinearInterpolation),
                        new FuncIntervalAction(() => { progressBall.PostStateMachineEvent("default"); })
                    )
                );
            return new EmptyIntervalAction(0);
        }

        protected override AbstractIntervalAction GetIconAction(Entity entity)
        {
            // Reads the duration of the action stored under the empty name, which is the same name
            // given to StartAnimation below.
            var st = MachineEnvironment.IconModel.Icon(_progressionIconId, true).GetActions();
            float winAnimationDuration = st[string.Empty].DurationInMilliseconds;
            // The drawable-index component is looked up once. The last step writes the substitute
            // id into it, so the icon changes only after its animation has stopped.
            var drawIdx = MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex); return new SequenceInterval(
                new FuncIntervalAction(() => MachineEnvironment.ReelEngine.StartAnimation(entity, string.Empty)),
                new EmptyIntervalAction(winAnimationDuration),
                new FuncIntervalAction(() => MachineEnvironment.ReelEngine.StopAnimation(entity, string.Empty)),
                new FuncIntervalAction(() => entity.Set(drawIdx, _progressionSubstituteIconId))
            );
        }

        /// <summary>
        /// Sets the bar, value text and coin text and restarts the prize state machine in one
        /// action, with no flights or sounds.
        /// </summary>
        public override void BonusFinished(int value, int size, double coins, List<IconIndex> icons)
        {
            var a = new FuncIntervalAction(() =>
            {
                this.Progress.GetNumeric().SetValues(0, value, size + 1);
                SetValueText(value, size);
                SetCoinsText(coins);
                Prize.GetStateMachine().Restart();
            });
            ActionLauncher.StartActionAsync(a);
        }

        private AbstractIntervalAction GetStartFlyingSoundsAction()
        {
            // The flying loop starts 100 ms after the launch sound, and
            // GetStopFlyingObjectsSoundsAction stops both sounds once all waves have ended.
            return new SequenceInterval(
                new FuncIntervalAction(() => _startFlyingObjectSound.Play()),
                new EmptyIntervalAction(100),
                new FuncIntervalAction(() => _flyingObjectSound.Play())
            );
        }

        private AbstractIntervalAction GetStopFlyingObjectsSoundsAction()
        {
            return new FuncIntervalAction(() =>
            {
                _startFlyingObjectSound.Stop();
                _flyingObjectSound.Stop();
            });
        }
    }
}
