/*
 * Turns pot and jackpot icons from the current spin's sticky data into loaded sticky icon
 * controls. Each control is priced from the start-game pay table times the total feature bet, then
 * handed to the icon movement controller and the respin multiplier animator. The controller
 * remembers which icons are already stuck, so a reel stop sticks only newly landed ones, until
 * UnStickIcons clears that record and shows every respin entity again. A component wires it to the
 * engines: regular reel stops add frames, respin reel stops stick icons for that reel, and each
 * new spin request removes the frames.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine.Args;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.StateMachine.Args;
using TelmeRia.Core.BaseGame.StateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot262.Sounds;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.Engine;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.Frame;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.Multiplier;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.Pots;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.RandomReels;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.StickyLoader;
using Monosyne;
using Slots.Common.API.Model.Machine.Features;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot262.StickyIcons
{
    internal class Slot262StickyController : ISlot262StickyController
    {
        private readonly ISlot262RegularConfig _config;
        private readonly FeatureBetFeatureManager _betManager;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IStageHolder _stageHolder;
        private readonly ISlot262StickyLoader _stickyLoader;
        private readonly ISlot262PotsProvider _potsProvider;
        private readonly ISlot262EngineProvider _engineProvider;
        private readonly ISlot262RespinMultiplierAnimator _multiplierAnimator;
        private readonly IIconMovementController _iconMovementController;
        private readonly ISlot262SoundProvider _soundProvider;

        /// <summary>
        /// Icons stuck since the last UnStickIcons; fresh response data is compared against this
        /// list so the same icon is not loaded twice.
        /// </summary>
        private readonly List<IconIndex> _stickedIcons = new List<IconIndex>();
        private long TotalBet => _betManager.TotalFeatureValue;

        public Slot262StickyController(
            ISlot262RegularConfig slotConfig,
            FeatureBetFeatureManager betManager,
            IStartGameResponseProvider startGameResponseProvider,
            IResponseProvider<SpinResponse> responseProvider,
            SlotUiControlFactory uiControlFactory,
            IStageHolder stageHolder,
            IMultiReelEngine multiReelEngine,
            IMultiEngineSlotParams slotParams,
            ISlotSceneProvider slotSceneProvider,
            ISlot262StickyLoader stickyLoader,
            ISlot262PotsProvider potsProvider,
            ISlot262EngineProvider engineProvider,
            ISlot262RespinMultiplierAnimator multiplierAnimator,
            IIconMovementController iconMovementController,
            ISlot262SoundProvider soundProvider)
        {
            _config = slotConfig;
            _betManager = betManager;
            _startGameResponseProvider = startGameResponseProvider;
            _responseProvider = responseProvider;
            _stageHolder = stageHolder;
            _stickyLoader = stickyLoader;
            _potsProvider = potsProvider;
            _engineProvider = engineProvider;
            _multiplierAnimator = multiplierAnimator;
            _iconMovementController = iconMovementController;
            _soundProvider = soundProvider;
        }

        /// <summary>
        /// Unlike StickIconsForReel, this covers every reel, posts the show state instead of anim
        /// and plays no landing sound.
        /// </summary>
        public async void StickAllIcons()
        {
            var icons = GetIconsToStick();
            FilterAlreadyStickedIcons(icons, _stickedIcons);
            // RemoveAll drops the matches, so this predicate keeps only pot and jackpot icons.
            FilterPreparedIcons(icons, x => !_potsProvider.IsPotOrJackpotIcon(x.DrawableIndex));

            await StickPreparedIconsAsync(icons, "show");
        }

        public async void StickIconsForReel(int reel)
        {
            var icons = GetIconsToStick();

            FilterAlreadyStickedIcons(icons, _stickedIcons);
            // Keeps only the icons on the stopped reel; for reel 2, only icons whose Reel is 2
            // remain.
            FilterPreparedIcons(icons, x => x.Reel != reel);
            FilterPreparedIcons(icons, x => !_potsProvider.IsPotOrJackpotIcon(x.DrawableIndex));

            await StickPreparedIconsAsync(icons, "anim");

            // The check uses the filtered list, so the sound plays once, after loading finishes,
            // when at least one new pot or jackpot icon is on this reel.
            PlayPotLandingSound(icons);
        }

        private void PlayPotLandingSound(List<IconIndex> icons)
        {
            if (icons.Count > 0)
            {
                _soundProvider.PlayPotLandingSound();
            }
        }

        private List<IconIndex> GetIconsToStick()
        {
            // Reads the current spin response, not the start-game one, and converts its sticky
            // indexes to IconIndex values using the configured reel count.
            return _responseProvider.Current.FromStickyIndexes(_config.ReelCount).ToList();
        }

        private void FilterPreparedIcons(List<IconIndex> icons, System.Predicate<IconIndex> match)
        {
            icons.RemoveAll(match);
        }

        private void FilterAlreadyStickedIcons(List<IconIndex> icons, IList<IconIndex> stickedIcons)
        {
            // Except also removes duplicates inside the new list, and the list is refilled in
            // place so the caller's instance sees the result.
            var iconsToAdd = icons.Except(stickedIcons).ToList();
            icons.Clear();
            icons.AddRange(iconsToAdd);
        }

        private async Task StickPreparedIconsAsync(List<IconIndex> icons, string state)
        {
            // Empty input and an already cancelled stage both return before any control is loaded.
            if (icons.Count == 0)
            {
                return;
            }

            if (_stageHolder.CurrentStage.StageCancellationToken.IsCancellationRequested)
            {
                return;
            }

            // The loader returns an empty list when the stage is cancelled during loading, and the
            // loop then does nothing.
            var stickedIcons = await _stickyLoader.LoadStickyObjectsAsync<Slot262StickyIconUiControl>(icons);

            foreach (var stickedIcon in stickedIcons)
            {
                // The default event is posted before the requested state on every control, so each
                // control gets both events in that order.
                stickedIcon.IconScene.SetState("default");
                stickedIcon.IconScene.SetState(state);
                // Price is the pay for the icon id times the total feature bet: a pay of 2.5 with
                // a total bet of 100 gives 250, and an id with no pay entry gives 0.
                stickedIcon.Price = GetIconPrice(stickedIcon.Icon.DrawableIndex) * TotalBet;
                stickedIcon.IconScene.SetPrice(stickedIcon.Price);

                // The scene is registered with the reel as the first coordinate of the Point and
                // the line as the second.
                _iconMovementController.AddIcon(stickedIcon.IconScene, new Point(stickedIcon.Icon.Reel, stickedIcon.Icon.Line));
            }

            // The filtered input icons are recorded, not the loaded controls, so icons from a load
            // cancelled midway still count as stuck.
            _stickedIcons.AddRange(icons);
            _multiplierAnimator.AddIcons(stickedIcons);
        }

        private double GetIconPrice(int iconId)
        {
            // Pays come from the start-game response, so prices follow the pay table given when
            // the game started.
            var iconsInfo = _startGameResponseProvider.Response.SpinResponse.GetIconsInfoFeature().FirstOrDefault(x => x.Id == iconId);

            if (iconsInfo == null)
            {
                return 0;
            }

            // Only the first pay value is used, and an empty list gives 0.
            return iconsInfo.Pays.FirstOrDefault();
        }

        private void ShowAllEntities()
        {
            foreach (ReelEngine reelEngine in _engineProvider.RespinReelEngines)
            {
                foreach (var entity in reelEngine.EntitiesEngine.GetAllEntities().Array)
                {
                    reelEngine.SetVisible(entity, true);
                }
            }
        }

        /// <summary>
        /// Resets the stuck record, the multiplier animator and the moved icons, then makes every
        /// entity of every respin engine visible again.
        /// </summary>
        public void UnStickIcons()
        {
            _stickedIcons.Clear();
            _multiplierAnimator.Clear();
            _iconMovementController.RemoveIcons();
            ShowAllEntities();
        }
    }

    /// <summary>
    /// Only the first regular and first respin reel engines are watched, so reel stops on other
    /// engines trigger nothing.
    /// </summary>
    internal class Slot262StickyIconComponent : MultiEngineStickyIconComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly ISlot262EngineProvider _engineProvider;
        private readonly ISlot262FrameController _frameController;
        private readonly ISlot262StickyController _stickyController;

        private ReelEngine _regularReelEngine;
        private ReelEngine _respinReelEngine;

        public Slot262StickyIconComponent(
            IGameStateMachine<SpinResponse> stateMachine,
            ISlot262EngineProvider engineProvider,
            ISlot262FrameController frameController,
            ISlot262StickyController stickyController) : base()
        {
            _stateMachine = stateMachine;
            _engineProvider = engineProvider;
            _frameController = frameController;
            _stickyController = stickyController;
        }

        public override void Initialize()
        {
            base.Initialize();

            _stateMachine.GetMakeRequest().ParamedEntering += OnMakeRequest;

            _regularReelEngine = _engineProvider.RegularReelEngines.First();
            _regularReelEngine.ReelStoped += OnRegularReelStopped;

            _respinReelEngine = _engineProvider.RespinReelEngines.First();
            _respinReelEngine.ReelStoped += OnRespinReelStopped;
        }

        private void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            _frameController.RemoveFrames();
        }

        private void OnRegularReelStopped(int reelIndex)
        {
            _frameController.AddFramesForReel(reelIndex);
        }

        private void OnRespinReelStopped(int reelIndex)
        {
            _stickyController.StickIconsForReel(reelIndex);
        }


        public override void Unsubscribe()
        {
            _stateMachine.GetMakeRequest().ParamedEntering -= OnMakeRequest;

            // These checks cover Unsubscribe running before Initialize has stored the engines.
            if (_regularReelEngine != null)
            {
                _regularReelEngine.ReelStoped -= OnRegularReelStopped;
            }

            if (_respinReelEngine != null)
            {
                _respinReelEngine.ReelStoped -= OnRespinReelStopped;
            }

            base.Unsubscribe();
        }
    }
}
