/*
 * Plays the sumo wild sequence. A popup and a fade appear, and after the popup's intro the popup
 * steps to each non-sumo wild's reel in randomized order while a wild icon is attached there.
 * After the popup's win action, the sumo icons are written into the reels and the view reels. The
 * overlays are then removed, and the sumo icons in row 0 animate together with their sound. A
 * cancellation registration removes whatever overlays exist if the token fires before the sequence
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineTools;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils.Tweeners;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Helpers;
using InvertionSwitchBehaviour = Monosyne.Components.InvertionSwitchBehaviour;
using PartialInterpolateFadeBehaviour = Monosyne.Ext.Scene.Behaviors.PartialInterpolateFadeBehaviour;
using ColoredProjectionRectangleFadeRenderer = Monosyne.Ext.Scene.Renderers.ColoredProjectionRectangleFadeRenderer;

namespace TelmeRia.Slot.Slot.Slot236.RandomWild
{
    public class Slot236SumoWildPlacementController : Slot236WildPlacementControllerBase
    {
        private readonly Lazy<ContainerNode> _iconsHolder;
        private readonly ISlot236Config _config;
        private readonly SlotUiControlFactory _uiControlFactory;
        private readonly Game _game;
        private readonly IFramePulse _framePulse;
        private readonly IReelEngine _reelEngine;
        private readonly IIconMovementController _movementController;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ReelEngineOverlappingIconsController _overlappingIconsController;
        private readonly Slot236IconPlacementRandomizer _randomizer = new Slot236IconPlacementRandomizer();

        public Slot236SumoWildPlacementController(ISlot236Config config,
            SlotUiControlFactory uiControlFactory,
            Game game,
            IFramePulse framePulse,
            IReelEngine reelEngine, 
            ISlotSceneProvider slotSceneProvider,
            IIconMovementController movementController,
            IResponseProvider<SpinResponse> responseProvider,
            ReelEngineOverlappingIconsController overlappingIconsController) : base(slotSceneProvider)
        {
            _config = config;
            _uiControlFactory = uiControlFactory;
            _game = game;
            _framePulse = framePulse;
            _reelEngine = reelEngine;
            _movementController = movementController;
            _responseProvider = responseProvider;
            _overlappingIconsController = overlappingIconsController;
            _iconsHolder = new Lazy<ContainerNode>(() =>
                slotSceneProvider.SlotScene.FindById<ContainerNode>("icons_holder"));
        }

        protected override async Task PlaceAsyncInternal(IList<IconIndex> randomWildPositions, CancellationToken token)
        {
            // Positions whose DrawableIndex is a sumo id are placed directly on the reels after
            // the popup's win. All other positions become random wilds carried by the popup.
            var tallIcons = randomWildPositions.Where(i => _config.SumoIconIds.Contains(i.DrawableIndex)).ToList();
            var nonTallRandomWilds = randomWildPositions.Except(tallIcons).ToList();
            // The win index is looked up by game stage, so SumoIconsWinIndexes needs an entry for
            // the current stage.
            var winIndex = GetWinnerIndex();
            Slot236SumoPopup popup = null;
            FadeNode fade = null;
            // popup and fade are captured variables and may still be null when the token fires,
            // hence the null checks.
            var registration = token.Register(() =>
            {
                if (popup != null)
                {
                    WildsContainer.Value.RemoveChild(popup);
                }
                if (fade != null)
                {
                    _iconsHolder.Value.RemoveChild(fade);
                }
                _movementController.RemoveIcons();
            });
            popup = await _uiControlFactory.CreateAndInitializeAsync<Slot236SumoPopup>(token);
            popup.MoveStepDelay = _config.SumoStepDelay;
            // A draw order of 999 puts the popup above siblings with lower values.
            popup.DrawOrder = 999;
            WildsContainer.Value.AddChild(popup);
            popup.Show();
            fade = CreateFade();
            _iconsHolder.Value.AddChild(fade);
            fade.FadeBehaviour.AnimateFadeIn();
            // Nothing moves until the popup raises IntroEntered.
            await TaskHelpers.FromEvent(e => popup.IntroEntered += e, e => popup.IntroEntered -= e, token);
            foreach (var nonTallRandomWild in _randomizer.Randomize(nonTallRandomWilds))
            {
                // Each move completes before the wild on that reel is created, so the wilds appear
                // one at a time in randomized order.
                await _framePulse.StartActionAsync(popup.GetMoveAction(nonTallRandomWild.Reel), token);
                // Overwrites the position's icon id with the random wild id before the position is
                // handed to the overlapping-icons controller.
                nonTallRandomWild.DrawableIndex = _config.RandomWildIconId;
                _overlappingIconsController.Add(nonTallRandomWild);
                var wild = await _uiControlFactory.CreateAndInitializeAsync<Slot236RandomWildIcon>(token);
                _movementController.AddIcon(wild, nonTallRandomWild.AsPoint());
            }
            await _framePulse.StartActionAsync(popup.GetWinAction(winIndex), token);
            foreach (var tallIcon in tallIcons)
            {
                // Sumo icons are set on the reel engine and mirrored into the response's view
                // reels so that the two agree.
                _reelEngine.SetIconId(tallIcon);
                _responseProvider.Current.ViewReels[tallIcon.Reel][tallIcon.Line] = tallIcon.DrawableIndex;
            }
            WildsContainer.Value.RemoveChild(popup);
            fade.FadeBehaviour.AnimateFadeOut();
            // The one-second wait lets the fade-out play before the wild icons and the fade node
            // are removed.
            await GameTimer.Wait(TimeSpan.FromSeconds(1), _framePulse, token);
            _movementController.RemoveIcons();
            _iconsHolder.Value.RemoveChild(fade);
            // The search runs on the response after the tall icons were written. Only icons in row
            // 0 are animated, and indexing winningIcons[0] requires at least one of them.
            var winningIcons = _responseProvider.Current
                .FindIcons(_config.SumoIconIds)
                .Where(i => i.Line == 0)
                .ToList();
            var sumoTasks = new List<Task>();
            // The first icon's sound is played once over all the parallel animations.
            var iconSumoSound = _reelEngine.IconModel.GetIconSound(winningIcons[0].DrawableIndex);
            iconSumoSound.Play();
            foreach (var winIcon in winningIcons)
            {
                sumoTasks.Add(_reelEngine.StartAnimationAsync(winIcon));
            }
            await Task.WhenAll(sumoTasks).WithCancellation(token);
            iconSumoSound.Stop();
            // Disposed only on normal completion, so after the sequence ends a later cancellation
            // no longer triggers the cleanup.
            registration.Dispose();
        }

        private FadeNode CreateFade()
        {
            // A blue fade rectangle animated with cubic ease-in-out timing.
            var fade = new FadeNode(_game);
            fade.FadeBehaviour = new PartialInterpolateFadeBehaviour(0.4f)
            {
                Action =
                {
                    TimeFunction = Cubic.EaseInOutOnUnitInterval
                }
            };
            fade.FadeRenderer = new ColoredProjectionRectangleFadeRenderer(_game.RenderSupport, Color.Blue);
            return fade;
        }

        private int GetWinnerIndex()
        {
            return _config.SumoIconsWinIndexes[_responseProvider.Current.GameStage];
        }
    }
}
