/*
 * Drives the free-spins pot feature on a slot's reels: it shows the pots, leprechauns and wilds
 * and keeps a running total win in the footer. Each spin's progressive states are compared with
 * the progress stored per pot. `Run` builds that difference into one action tree of leprechaun
 * throws, pot fills, pot falls and wilds, then plays it while holding the caller's awaiter. Event
 * handlers set up the pots on start or recovery and tear them down on end. The popup-closed
 * handler sends the accumulated win as a single `Win` message.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Shared.Slot.Events;

using TelmeRia.Slot.Events;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Monosyne.Ext.Utils;
using TelmeRia.Core;
using Awaiter = TelmeRia.Core.Awaiter;

using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot111
{
    class Slot111FreeSpinsComponent : Slot111BaseComponent,
        IListener<TelmeRia.Core.EventArgs.FreeSpins.Start>,
        IListener<TelmeRia.Core.EventArgs.FreeSpins.Recovery>,
        IListener<TelmeRia.Core.EventArgs.FreeSpins.End>,
        IListener<TelmeRia.Core.EventArgs.FreeSpins.UpdateCount>,
        IListener<TelmeRia.Slot.Events.SkipEvents.Triggered>,
        IListener<TelmeRia.Shared.Slot.Events.SlotEvents.PopupIsClosed>
    {
        /// <summary>
        /// Fixed number of pots; only progressive states whose `id` is below this value are
        /// handled, and the per-pot arrays below are this size.
        /// </summary>
        private const int PotsCount = 4;
        /// <summary>
        /// Pot index `i` sits on reel `i + 1`, so pot 0 is over reel 1; the literal `+ 1` used in
        /// the position maths plays the same role.
        /// </summary>
        private const int PotsReelShift = 1;

        /// <summary>
        /// Used only by `RemoveWildIcons` to pick replacement symbols.
        /// </summary>
        private readonly System.Random _random = new System.Random();

        /// <summary>
        /// Last progress applied for each pot, indexed by `state.id`. `CreateAnimationActions`
        /// animates only the growth beyond this value and then overwrites it.
        /// </summary>
        private readonly int[] _potsProgress = new int[PotsCount];
        private readonly ControlNode[] _pots = new ControlNode[PotsCount];
        /// <summary>
        /// Wild and leprechaun nodes are created lazily per pot and stay null until needed; the
        /// `Remove*` methods dispose them and reset the slots to null.
        /// </summary>
        private readonly AbstractNode[] _wilds = new AbstractNode[PotsCount];

        private readonly AbstractNode[] _leprechauns = new AbstractNode[PotsCount];

        private readonly TelmeRia.Slot.Footer.FooterComponent _footer;

        private IResourceFactory _resourceFactory;

        private ContainerNode _wildHolder;
        private ControlNode _potHolder;
        private ControlNode _progressBarHolder;
        private ControlNode _featureFrame;
        private BitmapTextNode _freeSpinCounter;

        /// <summary>
        /// Win accumulated over the free-spins round. It grows when each total-win interpolation
        /// finishes and is zeroed after being sent in `UpdateBalanceAndResetTotalWin`.
        /// </summary>
        private double _totalWin;

        public Slot111FreeSpinsComponent(FooterComponent footer)
        {
            _footer = footer;
        }

        public override void OnGameSceneLoaded(Monosyne.Components.GameComponent scene)
        {
            base.OnGameSceneLoaded(scene);

            _potHolder = scene.FindById<ControlNode>("fs_wild");
            _progressBarHolder = scene.FindById<ControlNode>("progress_bar_holder");
            _wildHolder = scene.FindById<ContainerNode>("freespins_holder");
            _featureFrame = scene.FindById<ControlNode>("feature_frame");
            _freeSpinCounter = scene.FindById<BitmapTextNode>("freespin_text");

            // Pot nodes must exist as `item_0`…`item_3` under `fs_wild`; every later pot call
            // indexes into this array.
            for (int i = 0; i < PotsCount; i++)
            {
                _pots[i] = _potHolder.FindById<ControlNode>("item_" + i);
            }
        }

        public override void OnSlotStarted()
        {
            base.OnSlotStarted();

            // Seeds the running total from the spin result's `freeSpinsAmount`, so a slot started
            // mid-round shows the amount already won.
            if (SpinResult != null)
            {
                _totalWin = SpinResult.freeSpinsAmount;
                SetFooterWinValue(_totalWin);
            }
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

        /// <summary>
        /// Returns without touching the awaiter when not in free spins, when the result has no
        /// progressive states, or when nothing needs animating. Otherwise it takes one awaiter
        /// reference and releases it once the built action reports `Done`.
        /// </summary>
        public override void Run(Awaiter<bool> awaiter = null)
        {
            if (!IsFreeSpins)
            {
                return;
            }

            if (SpinResult?.progressiveStates == null)
            {
                return;
            }

            var action = CreateAnimationActions(SpinResult);
            if (action == null)
            {
                return;
            }

            awaiter.AddRef();
            _footer.Footer.ToBusyStop();

            // Any running activator action is stopped before the new one starts, so two animation
            // trees never run at once.
            GetActionActivator().Stop();
            GetActionActivator(action).Start();

            // The `Done` handler is attached for a single firing, so `awaiter.Release` is called
            // once per `Run`.
            EventUtils.SubscribeFireOnceEvent(
                a =>
                {
                    action.Done += a;
                }, 
                a => { action.Done -= a; }, 
                awaiter.Release);
        }

        private void SetFooterWinText(string text)
        {
            var winNameLabel = _footer.Footer.SlotFooter.RootComponent.FindById<BitmapTextNode>("win_name");
            if (winNameLabel != null)
            {
                winNameLabel.TextRenderer.Text = text;
            }
        }

        /// <summary>
        /// Rounds to a whole amount before it reaches the footer; `Math.Round` uses banker's
        /// rounding by default, so 12.5 shows as 12 and 13.5 as 14.
        /// </summary>
        private void SetFooterWinValue(double win)
        {
            _footer.Footer.SetWin((long)System.Math.Round(win), 0);
        }

        /// <summary>
        /// `async void` handler: it waits 500 ms and then gives up if the machine's cancellation
        /// token has fired during the wait, so the pots are not shown on a torn-down machine.
        /// </summary>
        public async void Handle(TelmeRia.Core.EventArgs.FreeSpins.Start e)
        {
            await Task.Delay(500);

            if (MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
                return;

            ShowPots();
            InitPots();

            // A fresh round starts the footer from zero; `_totalWin` itself is not reset here.
            SetFooterWinValue(0);
            SetFooterWinText(Slot111Helper.TotalWinText);

            UpdateFreeSpinsCount(e.TotalFreeSpins);
        }

        /// <summary>
        /// Recovery rebuilds the pots and also recreates wilds for pots that are already full. It
        /// leaves the footer value alone, which `OnSlotStarted` restored from the result.
        /// </summary>
        public void Handle(TelmeRia.Core.EventArgs.FreeSpins.Recovery e)
        {
            ShowPots();
            InitPots();
            InitWilds();
            
            SetFooterWinText(Slot111Helper.TotalWinText);
        }

        /// <summary>
        /// Wild icons are swapped out before the wild nodes are disposed; both steps read the
        /// current `SpinResult` and the arrays, not each other.
        /// </summary>
        public void Handle(TelmeRia.Core.EventArgs.FreeSpins.End e)
        {
            HidePots();
            RemoveLeprechauns();
            RemoveWildIcons();
            RemoveWilds();
            
            SetFooterWinText(Slot111Helper.WinText);
        }

        public void Handle(TelmeRia.Core.EventArgs.FreeSpins.UpdateCount e)
        {
            UpdateFreeSpinsCount(e.CurrentFreeSpins);
        }

        /// <summary>
        /// Skipping ends the current activator action, which lets the tree's `Done` release the
        /// awaiter in `Run`.
        /// </summary>
        public void Handle(TelmeRia.Slot.Events.SkipEvents.Triggered e)
        {
            GetActionActivator().End();
        }

        /// <summary>
        /// Closing the popup pushes the accumulated total as one `Win` message.
        /// </summary>
        public void Handle(TelmeRia.Shared.Slot.Events.SlotEvents.PopupIsClosed e)
        {
            UpdateBalanceAndResetTotalWin();
        }

        public override void Deinitialize()
        {
            base.Deinitialize();

            // Cleanup applies only in free spins. The activator's action is replaced with an empty
            // one, so a tree still in flight is dropped.
            if (!IsFreeSpins)
            {
                return;
            }

            _footer.Footer.ToBusyStop();
            GetActionActivator().Action = new EmptyIntervalAction();
        }

        private void UpdateFreeSpinsCount(int count)
        {
            if (_freeSpinCounter != null)
            {
                _freeSpinCounter.TextRenderer.Text = count.ToString();
            }
        }

        /// <summary>
        /// Puts each pot into the state that matches its stored progress and copies that progress
        /// into `_potsProgress`, so the next spin animates only new growth.
        /// </summary>
        private void InitPots()
        {
            if (!CanInitPots(SpinResult))
            {
                return;
            }

            var states = SpinResult.progressiveStates;

            for (int i = 0; i < PotsCount; i++)
            {
                var state = states[i];
                if (state.id >= PotsCount)
                {
                    continue;
                }

                // Cycling through `hide` and then `default` resets the pot's state machine before
                // the progress state is applied.
                _pots[state.id].PostStateMachineEvent("hide");
                _pots[state.id].PostStateMachineEvent("default");
                
                // A full pot stays hidden, because its wild takes its place.
                if (state.currentProgress == state.progressiveSize)
                {
                    _pots[state.id].PostStateMachineEvent("hide");
                }
                else if (state.currentProgress > 0
                    && state.currentProgress < state.progressiveSize)
                {
                    // Partial progress maps to an event named by progress over `PotsCount`; for
                    // example, progress 2 posts `2_4`. Progress 0 stays in `default`.
                    _pots[state.id].PostStateMachineEvent(state.currentProgress + "_"
                    + PotsCount);
                }

                _potsProgress[state.id] = state.currentProgress;
            }
        }

        /// <summary>
        /// Recovery-only path that places a cycling wild over the reel of each full pot, at `pot +
        /// 1` symbol widths from the icon renderer's origin.
        /// </summary>
        private void InitWilds()
        {
            if (!CanInitPots(SpinResult))
            {
                return;
            }

            var reelsFull = GetReelsWithFullPot(SpinResult.progressiveStates);
            if (reelsFull == null)
            {
                return;
            }

            for (int i = 0, count = reelsFull.Count; i < count; ++i)
            {
                var obj = CreateWild();
                obj.TransformModel.Position = IconRendererObject.GameComponent.GetTransformModel().Position
                    + new Vector2D(ReelConfig.SymbolSize.X * (reelsFull[i] + 1 /*reel index + shift*/), 0);
                obj.PostStateMachineEvent("default");
                obj.PostStateMachineEvent("cycle");
                // Stored by pot index so `RemoveWilds` can dispose it at round end.
                _wilds[reelsFull[i]] = obj;
            }
        }

        private void ShowPots()
        {
            _progressBarHolder.PostStateMachineEvent("hide");
            _potHolder.PostStateMachineEvent("show");
        }

        private void HidePots()
        {
            _progressBarHolder.PostStateMachineEvent("show");
            _potHolder.PostStateMachineEvent("hide");
        }

        private AbstractNode CreateLeprechaun()
        {
            var animObj = _resourceFactory.Load<AbstractNode>("slot/leprechaun.object");
            if (animObj == null)
            {
                return null;
            }

            AnimationHolder.AddChild(animObj);

            return animObj;
        }

        private AbstractNode CreateWild()
        {
            var obj = _resourceFactory.Load<AbstractNode>("slot/fs_wild.object");
            if (obj == null)
            {
                return null;
            }

            _wildHolder.AddChild(obj);
            
            return obj;
        }

        private void RemoveLeprechauns()
        {
            for (int i = 0; i < PotsCount; i++)
            {
                if (_leprechauns[i] != null)
                {
                    AnimationHolder.RemoveChild(_leprechauns[i], ComponentRemoveMode.Dispose);
                    _leprechauns[i] = null;
                }
            }
        }

        private void RemoveWilds()
        {
            for (int i = 0; i < PotsCount; i++)
            {
                if (_wilds[i] != null)
                {
                    _wildHolder.RemoveChild(_wilds[i], ComponentRemoveMode.Dispose);
                    _wilds[i] = null;
                }
            }
        }

        /// <summary>
        /// Replaces every stopped symbol on the reels of full pots with a random id from 3 to 10
        /// inclusive (`Next`'s upper bound is exclusive). This needs the final spin result still to
        /// be present.
        /// </summary>
        private void RemoveWildIcons()
        {
            if (SpinResult?.progressiveStates == null)
            {
                return;
            }

            var reelsFull = GetReelsWithFullPot(SpinResult.progressiveStates);
            if (reelsFull == null)
            {
                return;
            }

            for (int i = 0, count = reelsFull.Count; i < count; ++i)
            {
                var reel = reelsFull[i] + PotsReelShift;

                for (int j = 0, lines = ReelConfig.LineCount; j < lines; ++j)
                {
                    var entity = ReelsGame.ReelEngine.GetStopedEntity(reel, j);
                    entity.Set(DrawableIndex, _random.Next(3, 11));
                }
            }
        }

        /// <summary>
        /// Returns the first row whose cell on the pot's reel (`reel + 1`) holds a pot icon. It
        /// falls back to row 0 when none is found, so the leprechaun then appears on the top row.
        /// </summary>
        private int GetLineForReel(List<List<int>> viewReels, int reel)
        {
            for (int i = 0, count = viewReels.Count; i < count; ++i)
            {
                var line = viewReels[i];
                if (Slot111Helper.IsProgressiveIcon(line[reel + PotsReelShift]))
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns null rather than an empty list when no pot is full; both callers check for null.
        /// </summary>
        private List<int> GetReelsWithFullPot(IList<ProgressiveState> states)
        {
            List<int> value = null;

            for (int i = 0; i < PotsCount; i++)
            {
                var state = states[i];
                var reelIndex = state.id;
                if (reelIndex < PotsCount && state.currentProgress == state.progressiveSize)
                {
                    if (value == null)
                    {
                        value = new List<int>();
                    }

                    value.Add(reelIndex);
                }
            }

            return value;
        }

        /// <summary>
        /// A zero total sends nothing, so a second popup close after a reset is a no-op.
        /// </summary>
        private void UpdateBalanceAndResetTotalWin()
        {
            if (_totalWin > 0)
            {
                MachineEnvironment.EventAggregator.SendMessageAsync(
                    new SlotEvents.Win((long)System.Math.Round(_totalWin), 0));
                _totalWin = 0;
            }
        }

        /// <summary>
        /// Interpolates the footer from the current total to the total plus `win` over a duration
        /// of 1000. Because the end values are captured now, the total must not change between
        /// building and playing. For example, a total of 200 and a win of 50 animate 200→250, and
        /// `_totalWin` becomes 250 only on `Done`.
        /// </summary>
        private AbstractIntervalAction GetTotalWinUpdateAnimation(long win)
        {
            const int duration = 1000;

            var interpolateAction = new InterpolateIntervalAction<double>();
            interpolateAction.WithParameters(
                duration,
                _totalWin,
                _totalWin + win,
                MathHelper.LinearInterpolation);
            interpolateAction.ValueChange += SetFooterWinValue;

            interpolateAction.Done += () => { _totalWin += win; };

            return interpolateAction;
        }

        private AbstractIntervalAction GetFrameAnimation()
        {
            return _featureFrame.GetAnimation("anim");
        }

        /// <summary>
        /// Creates and positions the reel's leprechaun at column `reel + 1` and row `line`, then
        /// returns the named animation of the root node, or of a child when `childName` is given.
        /// Indexes at or beyond the pot count get an empty action.
        /// </summary>
        private AbstractIntervalAction GetLeprechaunAnimation(int reel, int line, string animName,
            string childName = "")
        {
            if (reel >= _leprechauns.Length)
            {
                return new EmptyIntervalAction();
            }
            if (_leprechauns[reel] == null)
            {
                _leprechauns[reel] = CreateLeprechaun();
            }

            _leprechauns[reel].TransformModel.Position = IconRendererObject.GameComponent.GetTransformModel().Position
                               + new Vector2D(ReelConfig.SymbolSize.X * (reel + 1 /*reel index + shift*/), ReelConfig.SymbolSize.Y * line);

            GameComponent component = childName == string.Empty
                    ? _leprechauns[reel]
                    : _leprechauns[reel].FindById<ControlNode>(childName);

            return component.GetAnimation(animName);
        }

        /// <summary>
        /// The visibility change is deferred into the action, so the reel entity is read when the
        /// sequence reaches this step, not when the tree is built.
        /// </summary>
        private AbstractIntervalAction GetEntityVisibleAnimation(int reel, int line, bool visible)
        {
            return new FuncIntervalAction(() =>
            {
                var entity = ReelsGame.ReelEngine.GetStopedEntity(reel, line);
                ReelsGame.ReelEngine.SetVisible(entity, visible);
            });
        }

        private AbstractIntervalAction GetLeprechaunInitAnimation(int reel, int line)
        {
            return GetLeprechaunAnimation(reel, line, "init");
        }

        /// <summary>
        /// The throw and the coin flight play together; the flight animation is chosen per row,
        /// `line0`, `line1` and so on.
        /// </summary>
        private AbstractIntervalAction GetLeprechaunThrowAnimation(int reel, int line)
        {
            var throwAnimation = GetLeprechaunAnimation(reel, line, "throw");

            var flyAnimation = GetLeprechaunAnimation(reel, line, "line" + line, "coins_fly");

            return new ParallelInterval(throwAnimation, flyAnimation);
        }

        private AbstractIntervalAction GetLeprechaunFinalAnimation(int reel, int line)
        {
            return GetLeprechaunAnimation(reel, line, "final");
        }

        private AbstractIntervalAction GetLeprechaunHideAnimation(int reel, int line)
        {
            return GetLeprechaunAnimation(reel, line, "empty");
        }

        /// <summary>
        /// Each fill step waits 1000 before the pot's progress animation, such as `3_4`, so the pot
        /// fills after the throw has begun.
        /// </summary>
        private AbstractIntervalAction GetUpdatePotAnimation(int reel, int progress, int delay)
        {
            if (reel >= _pots.Length)
            {
                return new EmptyIntervalAction();
            }

            var animation = _pots[reel].GetAnimation(progress + "_"
                                                     + PotsCount);

            return new SequenceInterval(
                new EmptyIntervalAction(delay),
                animation);
        }

        private AbstractIntervalAction GetPotFallAnimation(int reel)
        {
            if (reel >= _pots.Length)
            {
                return new EmptyIntervalAction();
            }

            return _pots[reel].GetAnimation(Slot111Helper.FallStateName);
        }

        /// <summary>
        /// Lazily creates the reel's wild on the top row of its column and returns its `anim`
        /// animation.
        /// </summary>
        private AbstractIntervalAction GetWildAnimation(int reel)
        {
            if (reel >= _wilds.Length)
            {
                return new EmptyIntervalAction();
            }
            if (_wilds[reel] == null)
            {
                _wilds[reel] = CreateWild();
            }

            _wilds[reel].TransformModel.Position = IconRendererObject.GameComponent.GetTransformModel().Position
                               + new Vector2D(ReelConfig.SymbolSize.X * (reel + 1 /*reel index + shift*/), 0);

            return _wilds[reel].GetAnimation("anim");
        }

        /// <summary>
        /// Builds one sequence per pot whose progress grew: hide the pot symbol, show the
        /// leprechaun, run one throw per progress step, restore the symbol, hide the leprechaun,
        /// and on a full pot play the fall and the wild. All pot sequences, the frame animation and
        /// the win count-up run in parallel. It returns null when there is nothing to play.
        /// </summary>
        private AbstractIntervalAction CreateAnimationActions(SpinResult spinResult)
        {
            var states = spinResult.progressiveStates;
            var viewReels = spinResult.viewReels;
            // Fewer than four states cannot cover every pot, so nothing is animated.
            if (states.Count < PotsCount)
            {
                return null;
            }

            var hasChanges = false;

            var reelsAnimation = new List<AbstractIntervalAction>();
            var animationList = new List<AbstractIntervalAction>();

            for (int i = 0; i < PotsCount; i++)
            {
                reelsAnimation.Clear();
                var state = states[i];
                // The pot is indexed by state.id, the same value the skip check below uses.
                var reel = state.id;
                if (state.id >= PotsCount)
                {
                    continue;
                }

                // Only growth is animated; equal or lower progress just overwrites the stored
                // value below.
                if (_potsProgress[reel] < state.currentProgress)
                {
                    var line = GetLineForReel(viewReels, reel);

                    reelsAnimation.Add(GetEntityVisibleAnimation(reel + PotsReelShift, line, false));

                    reelsAnimation.Add(GetLeprechaunInitAnimation(reel, line));

                    // Example: stored 1 and current 3 give two steps. Step j=0 fills the pot to
                    // `2_4` with a plain throw, and step j=1 fills it to `3_4` with a throw
                    // followed by the final animation.
                    var progressDelta = state.currentProgress - _potsProgress[reel];
                    for (int j = 0; j < progressDelta; j++)
                    {
                        var last = j == progressDelta - 1;

                        var action = last
                                         ? new SequenceInterval(
                                             GetLeprechaunThrowAnimation(reel, line),
                                             GetLeprechaunFinalAnimation(reel, line))
                                         : GetLeprechaunThrowAnimation(reel, line);

                        var throwSequence = new ParallelInterval(
                            GetUpdatePotAnimation(reel, _potsProgress[reel] + j + 1, 1000),
                            action);
                        reelsAnimation.Add(throwSequence);
                    }

                    reelsAnimation.Add(GetEntityVisibleAnimation(reel + PotsReelShift, line, true));

                    reelsAnimation.Add(GetLeprechaunHideAnimation(reel, line));

                    // A full pot also drops and reveals its wild, after the leprechaun is hidden.
                    if (state.currentProgress == state.progressiveSize)
                    {
                        reelsAnimation.Add(GetPotFallAnimation(reel));
                        reelsAnimation.Add(GetWildAnimation(reel));
                    }
                }

                // Updated even when nothing was animated, so a later spin compares against this
                // result.
                _potsProgress[reel] = state.currentProgress;

                if (reelsAnimation.Count > 0)
                {
                    hasChanges = true;

                    animationList.Add(new SequenceInterval(reelsAnimation));
                }
            }

            // The feature frame animates only when at least one pot changed.
            if ((animationList.Count > 0))
            {
                animationList.Add(GetFrameAnimation());
            }

            if (spinResult.winAmount > 0)
            {
                animationList.Add(GetTotalWinUpdateAnimation(spinResult.winAmount));
            }

            if (animationList.Count == 0)
            {
                return null;
            }

            // A win with no pot change plays without toggling skip.
            if (!hasChanges)
            {
                return new ParallelInterval(animationList);
            }

            // Skip is enabled only while pot animations run; the disable message is sent after the
            // parallel block, including when it is ended early through skip.
            return new SequenceInterval(
                new FuncIntervalAction(() =>
                {
                    MachineEnvironment.EventAggregator.SendMessageAsync<Events.SkipEvents.Enabled>();
                }),
                new ParallelInterval(animationList),
                new FuncIntervalAction(() =>
                {
                    MachineEnvironment.EventAggregator.SendMessageAsync<Events.SkipEvents.Disabled>();
                }));
        }

        /// <summary>
        /// Both the pot and wild set-up need at least four progressive states, as the loops index
        /// `states[0..3]`.
        /// </summary>
        private bool CanInitPots(SpinResult spinResult)
        {
            var states = spinResult?.progressiveStates;
            if ((states == null) || (states.Count < PotsCount))
            {
                return false;
            }

            return true;
        }
    }
}
