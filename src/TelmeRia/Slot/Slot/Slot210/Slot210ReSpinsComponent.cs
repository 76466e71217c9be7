/*
 * Runs the respin intro and outro for this slot. When a respin round starts, through Run if the
 * current response has respins or as the transition action from respin recovery into respin, it
 * does four things in order. It shows the respin start popup, flies up to three id-2 icons from
 * their view cells to reel 1, plays the merge on the icon built by GetIconInfo(1, 0, 5), then dims
 * the scene and opens the right reel. The two icon layers and the action launcher are created in
 * Initialize, which must run before any animation. The layers are cleared when reel 3 stops on the
 * spin where respins drop to zero, and the respin End event shows the win popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.EventArgs.ReSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Slot.Slot210.Events;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot210
{
    using Monosyne;

    internal class Slot210ReSpinsComponent : ListenerSlotComponent<SpinResult, IRespinsStateMachine<SpinResponse>>, IListener<TelmeRia.Slot.Events.RespinEvents.End>, IRunnerComponent
    {
        /// <summary>
        /// Runs in parallel with the async start animation in the recovery transition, so that
        /// transition lasts at least this long.
        /// </summary>
        private const int RespinAnimationDuration = 5500;
        private const int RequiredWildsCount = 3;
        private const int MergeDuration = 750;
        private const int LandingDuration = 625;
        private const int PopupAppeareTime = 500;
        private const int FlyDelay = 150;
        /// <summary>
        /// Distance below which an icon counts as already on its target, so it is neither added to
        /// the roses layer nor flown.
        /// </summary>
        private const float Delta = 0.001f;

        private const string MergeAnimName = "merge";
        private const string WildShuffleSound = "wild_separate_sound";

        private readonly ISlot210Helper _helper;
        private readonly ISlot210ReelFeatureDetector _reelFeatureDetector;
        private readonly Slot210.ReelAnticipator.ISpecialReelAnimator _animator;
        private readonly string _iconsHolderName;
        /// <summary>
        /// Layer that holds the flying icons; its DrawOrder 2 draws it beneath the merged-icon
        /// layer's DrawOrder 3.
        /// </summary>
        private IconsNode _rosesScene;
        private IconsNode _whitePrincesScene;
        private ActionLauncher _actionLauncher;
        private SlotPopupController _slotPopupController;
        /// <summary>
        /// Indexed by reel number and added to the found row before GetIconInfo is called. For
        /// example, a match on reel 1 at row 2 is looked up as row 1. Only five reels are covered.
        /// </summary>
        private readonly int[] _reelIndexOffset = { 0, -1, 0, -1, 0 };


        public Slot210ReSpinsComponent(ISlot210Helper helper, ISlot210ReelFeatureDetector reelFeatureDetector, Slot210.ReelAnticipator.ISpecialReelAnimator animator,
            string iconsHolderName)
        {
            _helper = helper;
            _animator = animator;
            _iconsHolderName = iconsHolderName;
            _reelFeatureDetector = reelFeatureDetector;
        }

        public override void Initialize()
        {
            base.Initialize();
            _rosesScene = new IconsNode(MachineEnvironment.Game) { DrawOrder = 2 };
            _whitePrincesScene = new IconsNode(MachineEnvironment.Game) { DrawOrder = 3 };
            var parent = MachineEnvironment.SlotScene.FindById(_iconsHolderName);
            parent.AddChild(_rosesScene);
            parent.AddChild(_whitePrincesScene);
            _actionLauncher = new ActionLauncher(MachineEnvironment.SlotScene.Game.FramePulse);
            _slotPopupController = new SlotPopupController(MachineEnvironment.EventAggregator);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Entering respins from recovery replays the same start sequence as Run, held open for
            // at least RespinAnimationDuration.
            GameStateMachine.RespinsRecoveryToRespin.TransitionAction = new ParallelInterval(
                new FuncIntervalAction(async () => { await RespinsStartAnimationAsync(); }, true),
                new EmptyIntervalAction(RespinAnimationDuration));
            MachineEnvironment.ReelEngine.ReelStoped += ReelEngine_ReelStoped;
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.ReelEngine.ReelStoped -= ReelEngine_ReelStoped;
            base.Unsubscribe();
        }

        private void ReelEngine_ReelStoped(int reelIndex)
        {
            // Clears both layers only on the spin that ends respins (previous count above 0,
            // current 0, for example 1 then 0), once reel 3 has stopped.
            if (reelIndex == 3 && PreviousResponse.ReSpinCount > 0 && CurrentResponse.ReSpinCount == 0)
            {
                _whitePrincesScene.DrawableIcons.Clear();
                _rosesScene.DrawableIcons.Clear();
            }
        }

        private Task ShowRespinsPopupAsync()
        {
            // A reference is added before Start is sent, and the awaiter's task is what
            // RespinsStartAnimationAsync waits on before animating.
            var awaiter = new Awaiter();
            awaiter.AddRef();
            MachineEnvironment.EventAggregator.SendMessage(new TelmeRia.Core.EventArgs.ReSpins.Start(awaiter, 0, 0));
            // Not awaited: the footer reset runs beside the popup and does not delay the returned
            // task.
            SetZeroToFooter();

            return awaiter.Task;
        }

        /// <summary>
        /// async void, so nothing waits for it; after PopupAppeareTime it sends a zero win message.
        /// </summary>
        private async void SetZeroToFooter()
        {
            await _actionLauncher.StartActionAsync(new EmptyIntervalAction(PopupAppeareTime));
            MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.Win(0, 0));
        }

        private Task AnimatePrincesAsync()
        {
            // Only the roses layer is reset here; the merged-icon layer is emptied in
            // ReelEngine_ReelStoped.
            _rosesScene.DrawableIcons.Clear();
            var wilds = FindWilds(RequiredWildsCount);
            var mergeActions = new List<AbstractIntervalAction>();
            // Slot i targets row i of reel 1. Each fly is delayed by i * FlyDelay, giving 0, 150
            // and 300 for three icons.
            for (int i = 0; i < wilds.Count; i++)
            {
                IconsInfo icon = _helper.GetIconInfo(wilds[i].Key, wilds[i].Value + _reelIndexOffset[wilds[i].Key], 2);
                Vector2D end = _helper.PositionOnReel(1, i);
                if (!IsAlreadyOnPosition(icon.Position, end))
                {
                    _rosesScene.DrawableIcons.Add(icon);
                    // The icon's list index is fixed at add time, and GetFlyAction rewrites that
                    // same entry on every step.
                    InterpolateIntervalAction<Vector2D> flyAction = GetFlyAction(icon.Position, end, _rosesScene.DrawableIcons.Count - 1);
                    EmptyIntervalAction flyDelay = new EmptyIntervalAction(i * FlyDelay);
                    mergeActions.Add(new SequenceInterval(flyDelay, flyAction));
                }
            }

            _whitePrincesScene.DrawableIcons.Add(_helper.GetIconInfo(1, 0, 5));
            _helper.PostIconEvent(5, "default");
            _helper.PlaySound(WildShuffleSound);
            // The merge branch spans 750 + 1100 = 1850, which is longer than the latest fly (300 +
            // 625 = 925). The merge event on icon 5 fires when the first 750 elapse.
            EmptyIntervalAction mergeAnimAction = new EmptyIntervalAction(MergeDuration);
            mergeAnimAction.Done += () => _helper.PostIconEvent(5, MergeAnimName);
            mergeActions.Add(new SequenceInterval(mergeAnimAction, new EmptyIntervalAction(1100)));
            // All fly and merge branches run in parallel, and the returned task follows that whole
            // interval. The merge event on icon 2 is posted as soon as it starts.
            var task = _actionLauncher.StartActionAsync(new ParallelInterval(mergeActions));
            _helper.PostIconEvent(2, MergeAnimName);
            return task;
        }

        /// <summary>
        /// Does nothing unless the current response has respins. The reference held on the runner's
        /// awaiter keeps it pending until the start animation finishes.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            if (CurrentResponse.ReSpinCount > 0)
            {
                awaiter.AddRef();
                await RespinsStartAnimationAsync();
                awaiter.Release();
            }
        }

        private bool IsAlreadyOnPosition(Vector2D start, Vector2D end)
        {
            return Vector2D.Distance(start, end) < Delta;
        }

        /// <summary>
        /// The steps are strictly sequential, so the sound message and OpenRightReel happen only
        /// after the popup, the merge and the dimming have completed.
        /// </summary>
        private async Task RespinsStartAnimationAsync()
        {
            await ShowRespinsPopupAsync();
            await AnimatePrincesAsync();
            await _animator.DimWholeSceneNoRosesAsync();

            MachineEnvironment.EventAggregator.SendMessage<Slot210Events.ReSpinSoundStart>();
            _animator.OpenRightReel();
        }

        /// <summary>
        /// Scans reels left to right and cells by index, and returns the first wildsCount cells
        /// holding 2. It can return fewer or none; with none, only the merge branch plays.
        /// </summary>
        private List<KeyValuePair<int, int>> FindWilds(int wildsCount)
        {
            var results = new List<KeyValuePair<int, int>>();
            List<List<int>> viewReels = CurrentResponse.ViewReels;
            for (int reel = 0; reel < viewReels.Count; reel++)
            {
                for (int id = 0; id < viewReels[reel].Count; id++)
                {
                    if (viewReels[reel][id] == 2)
                    {
                        results.Add(new KeyValuePair<int, int>(reel, id));
                        if (results.Count == wildsCount)
                        {
                            return results;
                        }
                    }
                }
            }

            return results;
        }

        private InterpolateIntervalAction<Vector2D> GetFlyAction(Vector2D start, Vector2D end, int iconIndex)
        {
            // Interpolates linearly over LandingDuration. Each step replaces the entry with a new
            // IconsInfo that keeps Icon and Id and takes the new position.
            return new InterpolateIntervalAction<Vector2D>().WithParameters(LandingDuration, start, end, Vector2D.LinearInterpolation,
                pos =>
                {
                    IconsInfo original = _rosesScene.DrawableIcons[iconIndex];
                    _rosesScene.DrawableIcons[iconIndex] = new IconsInfo {Icon = original.Icon, Id = original.Id, Position = pos};
                });
        }

        public async void Handle(TelmeRia.Slot.Events.RespinEvents.End message)
        {
            try
            {
                // Big win when every cell of reel 3 after the first is 6. For example, [x, 6, 6,
                // 6] gives big_win, while any other value gives win.
                bool isBigWin = CurrentResponse.ViewReels[3].Skip(1).All(x => x == 6);

                var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<Slot210RespinsWinPopup>();
                // The cast to long drops any fractional part of WinAmount.
                popup.SetWin((long)message.WinAmount);
                popup.SetState(isBigWin);
                _animator.ClearRosesAnim();

                if (_reelFeatureDetector.IsThreeHolesNoSkip())
                {
                    _animator.HideReelDarkening();
                }

                // PopupIsClosed is sent only after the popup completes. A cancellation skips it
                // and is swallowed by the catch below.
                await _slotPopupController.ShowAsyncV3(popup);
                MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.PopupIsClosed());
            }
            catch (OperationCanceledException)
            {
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            // Null-conditional because the launcher exists only after Initialize has run.
            _actionLauncher?.Dispose();
        }
    }
}
