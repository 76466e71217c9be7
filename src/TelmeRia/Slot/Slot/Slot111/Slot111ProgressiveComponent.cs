/*
 * Plays the progressive-symbol reward after a spin and keeps a progress bar and prize-pool label
 * in step with the server's progressive state. Run scans the view reels for symbol 18. If it finds
 * any and a progressive state exists, it builds one parallel action: for each cell, the symbol's
 * animation and a swap to symbol 19. Alongside runs a sequence that flies a pooled shamrock from
 * each cell to the scene's shamrock node, triggers the shamrock and pot animations and then
 * interpolates the bar and pool. The last shown bar value and prize are kept in fields so each
 * animation starts from what is on screen, while OnSlotStarted and the ProgressiveBonusFinished
 * handler set both displays directly. Initialize must run before OnEndMakeRequest and
 * Deinitialize, and Load before Run, since they create the scene references, icon value provider
 * and resource factory used later.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Footer;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot111
{
    /// <summary>
    /// Receives ProgressiveBonusFinished through the event aggregator between Subscribe and
    /// Unsubscribe, in addition to the spin hooks inherited from Slot111BaseComponent.
    /// </summary>
    internal class Slot111ProgressiveComponent : Slot111BaseComponent,
        IListener<SlotEvents.ProgressiveBonusFinished>
    {
        /// <summary>
        /// Timings are in milliseconds: shamrocks wait 500 before flying for 250, and the bar and
        /// prize pool take 1000 to interpolate.
        /// </summary>
        private const int ShamrockFlyAnimationDelay = 500;
        private const int ShamrockFlyAnimTime = 250;
        private const int ProgressBarUpdateDuration = 1000;
        private const int SubstituteDelay = 1900;
        /// <summary>
        /// Cells showing symbol 18 trigger the animation and are swapped to symbol 19 during it;
        /// both ids are registered with the icon value provider.
        /// </summary>
        private const int ProgressiveSymbolId = 18;
        private const int BonusSymbolId = 19;

        private readonly FooterComponent _footerComponent;
        private IResourceFactory _resourceFactory;
        private Slot111IconsValueProvider _iconsValueProvider;
        private ProgressBarNode _progressBar;
        private BitmapTextNode _prizePoolText;
        private ControlNode _flyingTargetObject;
        private ControlNode _potObject;

        /// <summary>
        /// Last values written to the bar and pool label; GetUpdateProgressBarAnimation starts its
        /// interpolation from them so the displays continue from what is shown.
        /// </summary>
        private float _currentProgress;
        private double _currentPrize;

        /// <summary>
        /// Pool of flying shamrocks, grown on demand and reused across runs; entries are never
        /// removed, so it can hold more objects than the current spin needs.
        /// </summary>
        private readonly List<AbstractNode> _flyingObjects = new List<AbstractNode>();

        public Slot111ProgressiveComponent(FooterComponent footerComponent)
        {
            _footerComponent = footerComponent;
        }

        public override void Initialize()
        {
            base.Initialize();

            _progressBar = GameScene.FindById<ProgressBarNode>("progress_box");
            _prizePoolText = GameScene.FindById<BitmapTextNode>("totalwin_txt");
            _flyingTargetObject = GameScene.FindById<ControlNode>("shamrock");
            _potObject = GameScene.FindById<ControlNode>("pot");

            _iconsValueProvider = new Slot111IconsValueProvider();
            _iconsValueProvider.Register(IconModel, ProgressiveSymbolId);
            _iconsValueProvider.Register(IconModel, BonusSymbolId);
        }

        public override void Deinitialize()
        {
            base.Deinitialize();

            _iconsValueProvider.UnRegister();
        }

        public override void Load(SlotCommon.LoadContext context)
        {
            base.Load(context);

            _resourceFactory = context.ResourceFactory;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);

            base.Unsubscribe();
        }

        public override void OnSlotStarted()
        {
            var state = Slot111Helper.GetProgressiveState(SpinResult.progressiveStates);

            // When Slot111Helper finds no progressive state the displays are left unchanged.
            if (state == null) return;
            UpdateProgressBar(0, state.currentProgress, state.progressiveSize);
            UpdatePrizePool(state.coinsPrizePool);
        }

        protected override void OnEndMakeRequest()
        {
            if (SpinResult == null) return;

            // Passes the current bet to the registered symbols after each spin request, skipping
            // when no result arrived.
            _iconsValueProvider.SetValue(SpinResult.bet.value);
        }

        public void Handle(SlotEvents.ProgressiveBonusFinished message)
        {
            // Reads the state from the start-game response carried by the message rather than from
            // SpinResult, then sets both displays without animation.
            var state = Slot111Helper.GetProgressiveState(message.StartGame.SpinResponse.GetProgressiveStates());

            if (state == null) return;
            UpdateProgressBar(0, state.currentProgress, state.progressiveSize);
            UpdatePrizePool(state.coinsPrizePool);
        }

        private AbstractIntervalAction GetIconAnim(IconInfo icon)
        {
            return new FuncIntervalAction(() =>
            {
                // Plays the stopped entity's empty-name action, the same one GetSubstituteAction
                // takes its wait from.
                ReelsGame.ReelEngine.StartAnimation(ReelsGame.ReelEngine.GetStopedEntity(icon.ReelIndex, icon.LineIndex), string.Empty);
            });
        }

        private AbstractIntervalAction GetUpdateProgressBarAnimation(ProgressiveState state, bool isBonus)
        {
            // On a bonus the bar fills to its maximum instead of the new progress. Example: shown
            // 3, currentProgress 5, progressiveSize 10 animates 3 to 5, or 3 to 10 on a bonus.
            var interpFrom = isBonus ? state.progressiveSize : state.currentProgress;

            var progressBarAnimation =
                new InterpolateIntervalAction<float>()
                    .WithParameters(ProgressBarUpdateDuration, _currentProgress, interpFrom, MathHelper.LinearInterpolation);
            // Each step goes through UpdateProgressBar, which also records the value in
            // _currentProgress.
            progressBarAnimation.ValueChange += x => { UpdateProgressBar(0, x, state.progressiveSize); };

            var prizePoolAnimation =
                new InterpolateIntervalAction<double>()
                    .WithParameters(ProgressBarUpdateDuration, _currentPrize, state.coinsPrizePool, MathHelper.LinearInterpolation);
            prizePoolAnimation.ValueChange += UpdatePrizePool;

            return new ParallelInterval(progressBarAnimation, prizePoolAnimation);
        }

        private void UpdateProgressBar(float min, float value, float max)
        {
            _currentProgress = value;
            // Tolerates a missing progress_box node; the value is still recorded.
            _progressBar?.Numeric.SetValues(min, value, max);
        }

        private void UpdatePrizePool(double value)
        {
            _currentPrize = value;

            if (_prizePoolText != null)
            {
                _prizePoolText.TextRenderer.Text = value.ToCommaSeparatedString();
            }
        }

        private int GetFlyingObjectCount()
        {
            return _flyingObjects.Count;
        }

        private void CreateFlyingObject()
        {
            AbstractNode flyObject = _resourceFactory.Load<AbstractNode>("slot/fly19.object");

            if (flyObject == null) return;

            AnimationHolder.AddChild(flyObject);
            _flyingObjects.Add(flyObject);
        }

        private AbstractIntervalAction GetFlyingObjectsAnimation(List<IconInfo> icons, int delay, int flyTime) 
        {
            // Grows the pool until there is one shamrock per cell; extra pooled objects stay
            // hidden.
            while (GetFlyingObjectCount() < icons.Count)
            {
                CreateFlyingObject();
            }
            
            var flyingObjectsActions = new List<AbstractIntervalAction>();
            for (int i = 0; i < icons.Count; i++)
            {
                var flyingObj = _flyingObjects[i];
                flyingObj.TransformModel.Position = IconRendererObject.GameComponent.GetTransformModel().Position + new Vector2D(ReelConfig.SymbolSize.X * icons[i].ReelIndex, ReelConfig.SymbolSize.Y * icons[i].LineIndex);
                // Hidden and inactive until its move begins, so shamrocks do not show during the
                // initial delay.
                flyingObj.Visible = false;
                flyingObj.Active = false;
                
                var move = new MoveToObjectV3(flyingObj, _flyingTargetObject)
                {
                    DurationInMilliseconds = flyTime,
                };

                // Linear interpolation from start a to target b by progress c.
                var action = move.WithInterpolateFunction((a, b, c) => a + ((b - a) * c));
                action.Beginning += () =>
                {
                    flyingObj.Visible = true;
                    flyingObj.Active = true;
                    // Posts default before anim so a reused object restarts its animation.
                    flyingObj.PostStateMachineEvent("default");
                    flyingObj.PostStateMachineEvent("anim");
                };
                action.Done += () =>
                {
                    flyingObj.Visible = false;
                    flyingObj.Active = false;
                };

                flyingObjectsActions.Add(action);
            }

            // All shamrocks start together after the shared delay.
            var flyingObjectActions = new List<AbstractIntervalAction>
            {
                new EmptyIntervalAction {DurationInMilliseconds = delay},
                new ParallelInterval(flyingObjectsActions)
            };
              
            return new SequenceInterval(flyingObjectActions);
        }

        private AbstractIntervalAction GetSubstituteAction(IconInfo icon, int delay)
        {
            if (ReelsGame?.ReelEngine == null ) return new EmptyIntervalAction(0f);

            // Waits for the length of the icon's empty-name action, the one GetIconAnim starts,
            // before swapping.
            var substituteBackDelay = ReelsGame.ReelEngine.IconModel.Icon(icon.Id).GetActions()[string.Empty].DurationInMilliseconds;
            // The draw index is read when the action is built, not when it runs.
            var drawId = ReelsGame.ReelEngine.GetStopedIconIndex(icon.ReelIndex, icon.LineIndex);
            
            var substituteAction = new FuncIntervalAction(() =>
            { 
                ReelsGame.ReelEngine.SubstituteEntity(icon.ReelIndex, icon.LineIndex, drawId, BonusSymbolId, true, string.Empty);
                // Also stores symbol 19 under DrawableIndex on the stopped entity.
                ReelsGame.ReelEngine.GetStopedEntity(icon.ReelIndex, icon.LineIndex).Set(DrawableIndex, BonusSymbolId);
            });

            // Sequence: wait the icon's animation length, swap to symbol 19, wait 100 ms, then
            // remove entities matching SubstituteMarker.
            return new SequenceInterval(
                new EmptyIntervalAction(substituteBackDelay), 
                substituteAction,
                new EmptyIntervalAction {DurationInMilliseconds = 100},
                new FuncIntervalAction(() => Engine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker)));
        }

        private AbstractIntervalAction CreateAnimationActions(ProgressiveState state, List<IconInfo> icons)
        {
            // Picks the pot's big_win event over win and makes the bar fill completely.
            var isBonus = Slot111Helper.IsProgressiveGameReceived(state);

            var flyObjectAction = GetFlyingObjectsAnimation(icons, ShamrockFlyAnimationDelay, ShamrockFlyAnimTime);
            // Shamrocks fly, then the shamrock target and the pot react, then the bar and pool
            // update, one after another.
            var animationActionsList = new List<AbstractIntervalAction>
            {
                flyObjectAction,
                new FuncIntervalAction(() => { _flyingTargetObject.PostStateMachineEvent("anim"); }),

                new FuncIntervalAction(() => { _potObject.PostStateMachineEvent(isBonus ? "big_win" : "win"); }),
                GetUpdateProgressBarAnimation(state, isBonus)
            };

            var scatterActions = new List<AbstractIntervalAction>();
            foreach (var icon in icons)
            {
                scatterActions.Add(GetIconAnim(icon));
                scatterActions.Add(GetSubstituteAction(icon, SubstituteDelay));
            }

            scatterActions.Add(new SequenceInterval(animationActionsList));

            // Per-cell animations and swaps run alongside the shamrock sequence; the whole action
            // is done when its longest branch ends.
            return new ParallelInterval(scatterActions);
        }

        private List<IconInfo> GetProgressiveIcons(List<List<int>> viewReels)
        {
            // Stays null, not empty, when no cell holds symbol 18, which Run treats as nothing to
            // play.
            List<IconInfo> progressiveIcon = null;
            for (int i = 0; i < viewReels.Count; i++)
            {
                for (int j = 0; j < viewReels[i].Count; j++)
                {
                    int cellIconId = viewReels[i][j];
                    if (cellIconId == ProgressiveSymbolId)
                    {
                        if(progressiveIcon == null)
                            progressiveIcon = new List<IconInfo>();
                        
                        // The outer index is stored as LineIndex and the inner as ReelIndex, so
                        // viewReels is read row by row.
                        progressiveIcon.Add(new IconInfo {ReelIndex = j, LineIndex = i, Id = cellIconId});
                    }
                }
            }
            return progressiveIcon;
        }
        
        public override void Run(Awaiter<bool> awaiter = null)
        {
            // Returns without touching the footer or awaiter when there is no progressive data or
            // no symbol 18 on screen.
            if (SpinResult?.progressiveStates == null) return;
            var state = Slot111Helper.GetProgressiveState(SpinResult.progressiveStates);
            if (state == null) return;

            var progressiveIcons = GetProgressiveIcons(SpinResult.viewReels);
            if(progressiveIcons == null) return;
            
            // The busy footer and an awaiter reference hold the spin flow until the action's Done
            // fires.
            _footerComponent.Footer.ToBusyStop();
            awaiter.AddRef();
            var action = CreateAnimationActions(state, progressiveIcons); //creating the action

            //starting the action
            GetActionActivator().Stop();
            // Stops whatever the activator was running before starting the new action.
            GetActionActivator(action).Start();

            // A one-shot handler on Done returns the footer to idle and releases the awaiter
            // reference taken above.
            EventUtils.SubscribeFireOnceEvent(
                a => action.Done += a,
                a => action.Done -= a,
                () =>
                {
                    _footerComponent.Footer.ToIdleStop();
                    awaiter.Release();
                });
        }
    }
}
