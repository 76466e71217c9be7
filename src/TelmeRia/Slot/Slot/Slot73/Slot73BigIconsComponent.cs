/*
 * Finds three or more adjacent reels whose visible column is filled by one icon, with wilds
 * allowed, and shows a matching animated scene over them. Load and Initialize must run before Run,
 * since they supply the load context, the "stack_anim_pos" anchor, the symbol size and the spin
 * subscription. After a result with win lines, Run loads the scene. In auto or free spins it plays
 * the scene itself while holding the awaiter; otherwise the plan builder plays it through
 * RunRegularAnimation. Each new request detaches the scene.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using GameComponentExtensions = Monosyne.Ext.GameComponentExtensions;
using NodeExtensions = Monosyne.Ext.NodeExtensions;

namespace TelmeRia.Slot.Slot.Slot73
{
    internal class Slot73BigIconsComponent : EnvironmentComponent, IRunnerComponent
    {
        private IReelsConfig _reelConfig;
        private AbstractNode _iconRendererObject;
        private GraphicsSlotGame _gameScene;
        private ResponseWrapper _responseWrapper;
        private BaseReelsGame _reelsGame;
        private GameComponent _scene;
        private LoadContext _loadContext;        
        private Vector2D _iconSize;
        private AbstractNode _bigIconAnimationPosition;
        private BigIconData _bigIconData;
        private ControlNode _animatedObject;
        private string _scenePathPattern;
        /// <summary>
        /// Wild cells match any icon, both within a column and across reels.
        /// </summary>
        private const int WILD_ICON_ID = 2;

        public Slot73BigIconsComponent(string scenePathPattern)
        {
            _scenePathPattern = scenePathPattern;
        }
        
        public override void ProcessEnvironment()
        {
            _reelConfig = MachineEnvironment.ReelEngine.ReelConfig;
            _iconRendererObject = (AbstractNode)MachineEnvironment.IconRenderObject;
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _scene = context.Scene;
            _reelsGame = context.ReelsGame;
            _responseWrapper = context.ResponseWrapper;
            _gameScene = context.GameScene as GraphicsSlotGame;
            _loadContext = context;
        }

        public override void Initialize()
        {
            base.Initialize();
            _bigIconAnimationPosition = _gameScene.FindById<AbstractNode>("stack_anim_pos");
            _reelsGame.GameLogic.MakeRequest.Entering += OnSpin;
            if (_loadContext != null)
            {
                _iconSize = _loadContext.ReelsGame.ReelEngine.ReelConfig.SymbolSize;
            }
        }

        public override void Unsubscribe()
        {
            if (_reelsGame != null && _reelsGame.GameLogic != null)
            {
                _reelsGame.GameLogic.MakeRequest.Entering -= OnSpin;
            }

            _reelsGame = null;
            base.Unsubscribe();
        }

        public override void Unload(LoadContext context)
        {
            _scene = null;
            _responseWrapper = null;
            _gameScene = null;
            _reelConfig = null;
            _iconRendererObject = null;
            _bigIconAnimationPosition = null;
            _animatedObject = null;
            base.Unload(context);
        }

        /// <summary>
        /// Sends the scene's state machine the "default" event, detaches the scene from the anchor
        /// and clears the field, so later plan builds and any queued play step find no big icon.
        /// </summary>
        private void OnSpin()
        {
            if (_animatedObject == null)
            {
                return;
            }

            NodeExtensions.PostStateMachineEventAsync(_animatedObject, "default");
            _bigIconAnimationPosition.RemoveChild(_animatedObject);
            _animatedObject = null;
        }

        public virtual void Run(Awaiter<bool> awaiter = null)
        {
            if (_responseWrapper == null)
            {
                return;
            }

            if (SpinResult.winLines.Count == 0)
            {
                return;
            }

            FindBigIcon(SpinResult.viewReels);
            BuildSpecialObjects();
            // Without an awaiter the scene is only loaded and placed; playback is left to
            // RunRegularAnimation.
            if (_animatedObject == null || awaiter == null)
            {
                return;
            }

            if (_gameScene.SlotStateListener.IsAutoSpins || _gameScene.SlotStateListener.IsFreeSpins)
            {
                // The reference taken here is released by the play state's exit handler, so the
                // caller waits until the big animation ends.
                awaiter.AddRef();
                var playState = _animatedObject.StateMachine.FindStateById("play");
                // The exit handler removes itself on its first call, so the awaiter is released
                // once.
                Action onExitAction = null;
                onExitAction = () =>
                {
                    playState.Exited -= onExitAction;
                    awaiter.Release();
                };
                playState.Exited += onExitAction;
                NodeExtensions.PostStateMachineEventAsync(_animatedObject, "play");
            }
        }

        public AbstractIntervalAction RunRegularAnimation()
        {
            if (_animatedObject == null)
            {
                return new EmptyIntervalAction(0);
            }

            var playState = _animatedObject.StateMachine.FindStateById<AbstractState>("play");
            // The lambda rereads the field because OnSpin may clear it between building and
            // running the plan; the duration is fixed now from the play state's enter action.
            return new TimedIntervalAction(new FuncIntervalAction(() =>
                {
                    var animatedObject = _animatedObject;
                    if (animatedObject != null)
                    {
                        NodeExtensions.PostStateMachineEventAsync(animatedObject, "play");
                    }
                }, 
                true), playState.EnterAction.DurationInMilliseconds);
        }

        public AbstractIntervalAction BigIconAnimationDuration()
        {
            if (_animatedObject == null)
            {
                return new EmptyIntervalAction(0);
            }

            var playState = _animatedObject.StateMachine.FindStateById<AbstractState>("play");
            // Waits as long as RunRegularAnimation but does nothing, so a parallel branch can be
            // delayed to the same point.
            return new TimedIntervalAction(new EmptyIntervalAction(), playState.EnterAction.DurationInMilliseconds);
        }

        private void BuildSpecialObjects()
        {
            if (_bigIconData == null)
            {
                return;
            }

            // A failed load, or a node that is not a ControlNode, leaves _animatedObject null,
            // which the other methods treat as no big icon.
            _animatedObject = _loadContext.ResourceFactory.Load<AbstractNode>(BuildScenePath(_bigIconData)) as ControlNode;
            if (_animatedObject == null)
            {
                return;
            }

            _bigIconAnimationPosition.AddChild(_animatedObject);
            // The X offset from the anchor is the symbol width times the run's first reel; with
            // width 200 and Reel 2 the scene sits at x 400.
            _animatedObject.TransformModel.Position = new Vector2D(_iconSize.X * _bigIconData.Reel, 0);
        }

        private string BuildScenePath(BigIconData data)
        {
            // Argument 0 is Id + 1 and argument 1 is the run width; Id 5 over 3 reels formats the
            // pattern with 6 and 3.
            return string.Format(_scenePathPattern, data.Id + 1, data.Width);
        }

        private void FindBigIcon(List<List<int>> viewReels)
        {
            if (viewReels == null)
            {
                return;
            }

            // Holds one entry per reel: the column's single id, 2 for an all-wild column, or -1
            // for a mixed column.
            int[] reels = new int[_reelConfig.ReelCount];
            for (int i = 0; i < _reelConfig.ReelCount; i++)
            {
                reels[i] = CheckRow(viewReels, i);
            }

            _bigIconData = CreateBigIconData(reels);
        }

        /// <summary>
        /// Returns the first left-to-right run of three or more reels that share an id, counting
        /// wild reels as matches. A run led by wilds adopts the first following id above 2. Ids
        /// below 1 never start a run, and a run with id 1 is rejected. Examples: [-1, 5, 2, 5, 7]
        /// gives Reel 1, Id 5, Width 3; [2, 2, 6, 3, 3] gives Reel 0, Id 6, Width 3; three wild
        /// reels alone give Id 2.
        /// </summary>
        private BigIconData CreateBigIconData(int[] iconId)
        {
            int reel = 0;
            int width = 1;
            int iconVal = -1;

            for (int i = 0; i < iconId.Length;)
            {
                iconVal = iconId[i];
                reel = i++;

                if (iconVal < 1)
                {
                    continue;
                }

                for (int j = i; j < iconId.Length; j++)
                {
                    if (iconVal == WILD_ICON_ID)
                    {
                        if (iconId[j] > WILD_ICON_ID)
                        {
                            iconVal = iconId[j];
                        }
                    }

                    if (iconId[j] == WILD_ICON_ID || iconId[j] == iconVal)
                    {
                        width++;
                        // Moving i past the matched reel makes the outer loop resume at the reel
                        // that broke the run, so a wild that ended a failed run is not counted
                        // toward the next one.
                        i = j + 1;
                        continue;
                    }

                    if (width >= 3 && iconVal > 1)
                    {
                        return new BigIconData { Reel = reel, Id = iconVal, Width = width };
                    }

                    width = 1;
                    break;
                }
            }

            // Covers a run that reaches the last reel, where the inner loop ends without a
            // mismatch.
            if (width < 3 || iconVal <= 1)
            {
                return null;
            }

            return new BigIconData { Reel = reel, Id = iconVal, Width = width };
        }

        /// <summary>
        /// Returns the one non-wild id in column reelId. It returns the wild id if every cell is
        /// wild, and -1 if two different non-wild ids appear or there are no rows. viewReels is
        /// indexed [row][reel]. With three rows, [2, 5, 5] gives 5 and [5, 7, 5] gives -1.
        /// </summary>
        private int CheckRow(List<List<int>> viewReels, int reelId)
        {
            int iconVal = -1;
            for (int i = 0; i < _reelConfig.LineCount; i++)
            {
                iconVal = viewReels[i][reelId];
                if (iconVal == WILD_ICON_ID)
                {
                    continue;
                }

                // The pre-increment moves i to the row after the first non-wild cell; if that cell
                // was in the last row, nothing is left to compare.
                if (++i == _reelConfig.LineCount)
                {
                    return iconVal;
                }

                for (int j = i; j < _reelConfig.LineCount; j++)
                {
                    i = j;
                    if (viewReels[j][reelId] == WILD_ICON_ID)
                    {
                        continue;
                    }

                    if (iconVal != viewReels[j][reelId])
                    {
                        return -1;
                    }
                }
            }

            return iconVal;
        }
    }

    internal class BigIconData
    {
        public int Id;
        public int Width;
        public int Reel;
    }
}
