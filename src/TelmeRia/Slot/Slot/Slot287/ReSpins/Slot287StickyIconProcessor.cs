/*
 * Places overlay icons on top of special pig symbols during respins and runs their animations.
 * Each reel stop on the first rotation engine calls PreStickIcons, which finds newly landed
 * matching icons on that reel. For each one it hides the reel entity underneath, loads an overlay
 * control into the holder for its line, and sets its price text; the result is queued in
 * _iconsToStick. StickIconsAsync later plays a pre-win animation and then the bank controller's
 * per-type pig animations, and clears the queue. RestoreStickedIcons rebuilds overlays for every
 * reel straight into _stickedIcons, and UnStickIcons disposes all overlays and shows the reel
 * entities again. SetEngines must be called before Initialize.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot287.Banks;
using TelmeRia.Slot.Slot.Slot287.Config;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot287.ReSpins
{
    internal class Slot287StickyIconProcessor : ISlot242StickyProcessor
    {
        /// <summary>
        /// Id of the text nodes inside an overlay that display its price.
        /// </summary>
        private const string PriceTextName = "coin_txt";
        private readonly IStageHolder _stageHolder;
        private readonly Slot287CommonConfig _config;
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly Slot287IconsDataProvider _iconsProvider;
        private readonly IStartGameResponseProvider _startResponse;
        private readonly IResponseProvider<SpinResponse> _spinResponse;
        private readonly Slot287BankIconController _bankController;
        private readonly SlotUiControlFactory _slotUiControlFactory;
        private readonly Slot287BankIconController _bankIconController;
        private readonly Slot287StickyIconController _controller;
        private readonly IMultiEngineSlotParams _multiParams;
        private readonly Slot287BetProvider _betProvider;
        private readonly ActionLauncher _actionLauncher;
        private readonly IMultiReelEngine _engines;
        /// <summary>
        /// Indexed by line: the engine at position N handles row N of the icons.
        /// </summary>
        private IList<ReelEngine> _rotationEngines;
        private readonly List<AbstractNode> _stickyHolders = new List<AbstractNode>();
        private readonly Slot242StickedIconComparer _overlayIconsAnimationComparer = new Slot242StickedIconComparer();
        /// <summary>
        /// Overlays that landed during the current respin and are waiting for StickIconsAsync to
        /// animate them.
        /// </summary>
        private List<Slot242StickedIcon> _iconsToStick = new List<Slot242StickedIcon>();

        /// <summary>
        /// Overlays already settled on screen. Passed by ref to the bank controller's animation
        /// builders.
        /// </summary>
        private List<Slot242StickedIcon> _stickedIcons = new List<Slot242StickedIcon>();

        public Slot287StickyIconProcessor(
            ISlotSceneProvider sceneProvider,
            Slot287IconsDataProvider iconsProvider,
            IStageHolder stageHolder,
            Slot287BankIconController bankIconController,
            Slot287CommonConfig config,
            IMultiEngineSlotParams multiParams,
            SlotUiControlFactory slotUiControlFactory,
            Slot287StickyIconController controller,
            IMultiReelEngine engines,
            ActionLauncher actionLauncher,
            Slot287BankIconController bankController,
            Slot287BetProvider betProvider,
            IStartGameResponseProvider startResponse,
            IResponseProvider<SpinResponse> spinResponse)
        {
            _slotUiControlFactory = slotUiControlFactory;
            _bankIconController = bankIconController;
            _actionLauncher = actionLauncher;
            _bankController = bankController;
            _sceneProvider = sceneProvider;
            _iconsProvider = iconsProvider;
            _startResponse = startResponse;
            _spinResponse = spinResponse;
            _betProvider = betProvider;
            _stageHolder = stageHolder;
            _multiParams = multiParams;
            _controller = controller;
            _engines = engines;
            _config = config;
        }

        public void SetEngines(IList<ReelEngine> engines)
        {
            _rotationEngines = engines;
        }

        /// <summary>
        /// Collects one sticky holder per engine whose index is not in RegularEngineIndexes, in
        /// engine order. The holder node name is a format string that receives the engine index.
        /// </summary>
        public void Initialize()
        {
            for (int i = 0; i < _rotationEngines.Count; i++)
            {
                if (!_config.RegularEngineIndexes.Contains(i))
                {
                    string holderName = _multiParams.Params[i].ResourceConvention.AnimIconHolderName;
                    AbstractNode stickyNode = _sceneProvider.SlotScene.BfSearch<AbstractNode>(string.Format(holderName, i));
                    _stickyHolders.Add(stickyNode);
                }
            }

            var sampleEngine = _rotationEngines.First();

            // Only the first engine's reel-stop event is observed; the reel index it reports
            // selects which icons to stick.
            sampleEngine.ReelStoped += OnRespinReelStopped;
            _sceneProvider.GameScene.ActiveChanged += OnActiveChanged;
        }

        public void InitPigCounters()
        {
            _controller.InitCounters();
        }

        /// <summary>
        /// Pauses queued actions while the game scene is inactive and resumes them when it becomes
        /// active.
        /// </summary>
        private void OnActiveChanged(GameComponent pulser)
        {
            _actionLauncher.Pause = !pulser.Active;
        }

        private void OnRespinReelStopped(int reelIndex)
        {
            PreStickIcons(reelIndex);
        }

        /// <summary>
        /// The paytable price (first prize times bet) is applied first. A dynamic icon at the same
        /// cell then overrides it, because it is written last.
        /// </summary>
        private void SetIconPrice(Slot242StickedIcon icon)
        {
            if (_startResponse.Response.Paytable.TryGetValue(icon.Icon.DrawableIndex, out var bonusPrize))
            {
                double iconPrice = bonusPrize.Prizes.First() * _betProvider.GetBet();
                SetIconPrice(icon, iconPrice);
            }

            IList<DynamicIcon> dynamicIcons = _spinResponse.Current.GetDynamicIcons();
            int position = (icon.Icon.Line * _config.ReelCount) + icon.Icon.Reel;
            DynamicIcon dynamicIcon = dynamicIcons.FirstOrDefault(x => x.position == position);
            if (dynamicIcon != null)
            {
                double iconPrice = dynamicIcon.value * _betProvider.GetBet();
                SetIconPrice(icon, iconPrice);
            }
        }

        private void SetIconPrice(Slot242StickedIcon icon, double price)
        {
            icon.IconScene.FindAllById<AbstractTextRendererNode>(PriceTextName)
                .ForEach(x => x.TextRenderer.Text = price.ToShortenedStringEx());
            icon.Price = price;
        }

        /// <summary>
        /// Reel -1 disables the reel filter, so every matching icon in the response is restored.
        /// The results bypass the pending queue.
        /// </summary>
        public async void RestoreStickedIcons()
        {
            var iconsToStick = await GetIconsToStickAsync(-1);
            _stickedIcons.AddRange(iconsToStick);
        }

        /// <summary>
        /// Runs as fire-and-forget: the reel-stop handler does not wait for the overlays to load.
        /// </summary>
        public async void PreStickIcons(int reel)
        {
            var iconsToStick = await GetIconsToStickAsync(reel);
            _iconsToStick.AddRange(iconsToStick);
        }

        private async Task<IList<Slot242StickedIcon>> GetIconsToStickAsync(int reel)
        {
            var iconsToStick = new List<Slot242StickedIcon>();
            // The token is captured once from the current stage. If that stage is already
            // cancelled, nothing is loaded.
            CancellationToken token = _stageHolder.CurrentStage.StageCancellationToken;
            if (token.IsCancellationRequested)
            {
                return iconsToStick;
            }

            // Falls back to the spin response carried by the start-game response when no spin has
            // a current response yet.
            SpinResponse response = _spinResponse.Current ?? _startResponse.Response.SpinResponse;

            iconsToStick = _iconsProvider.GetIcons(response, _bankController.IsPigIcon)
                .Select(x => new Slot242StickedIcon(x)).ToList();

            if (iconsToStick.Count == 0)
            {
                return iconsToStick;
            }

            iconsToStick = iconsToStick.Where(x => reel < 0 || x.Icon.Reel == reel).ToList();

            // Drops icons already settled or already pending, compared by the sticked-icon
            // comparer, so one cell never gets two overlays.
            iconsToStick = iconsToStick
                .Except(_stickedIcons, _overlayIconsAnimationComparer)
                .Except(_iconsToStick, _overlayIconsAnimationComparer)
                .ToList();

            if (iconsToStick.Count == 0)
            {
                return iconsToStick;
            }

            // The landing sound plays only on live reel stops, not on restore. The flag says
            // whether any black icons are among the new ones.
            if (reel >= 0)
            {
                var blackIcons = _iconsProvider.GetBlackIcons(iconsToStick);
                _controller.PlayEmeraldSound(blackIcons.Count > 0);
            }

            HideEntities(iconsToStick);

            // Grouping by line selects the rotation engine once per row.
            var iconGroups = iconsToStick.GroupBy(x => x.Icon.Line);
            try
            {
                foreach (var iconGroup in iconGroups)
                {
                    int line = iconGroup.Key;
                    ReelEngine rotationEngine = _rotationEngines.ElementAt(line);

                    foreach (var icon in iconGroup)
                    {
                        string pigName = _bankController.GetPigName(icon);

                        // Overlays load one at a time. Cancellation through the token ends the
                        // loop and is handled below.
                        AbstractNode iconSceneRoot = await LoadStickyObjectAsync(pigName, rotationEngine, icon.Icon.Reel, line, token);

                        // The loaded control's first child is the node that carries the icon
                        // animations and price text.
                        icon.IconScene = iconSceneRoot.Children[0];

                        SetIconPrice(icon);

                        icon.IconScene.PostStateMachineEvent("default");
                        // "anim" plays a landing animation for a live reel stop; "show" displays
                        // the icon at once for a restore.
                        icon.IconScene.PostStateMachineEvent(reel >= 0 ? "anim" : "show");
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Keep only icons whose overlay finished loading.
                iconsToStick = iconsToStick.Where(x => x.IconScene != null).ToList();
            }

            return iconsToStick;
        }

        private void HideEntities(List<Slot242StickedIcon> icons)
        {
            foreach (var icon in icons)
            {
                // Hides the entity at position 0 of the icon's reel on its line engine, so the
                // overlay is not drawn over a duplicate symbol.
                ReelEngine engine = _rotationEngines.ElementAt(icon.Icon.Line);
                Entity entity = engine.GetForceStopedEntity(icon.Icon.Reel, 0);
                if (entity != null)
                {
                    engine.SetVisible(entity, false);
                }
            }
        }

        private void ShowAllEntities()
        {
            // Returns early if engines were never set or the list is empty.
            if (_rotationEngines.IsNullOrEmpty())
            {
                return;
            }

            foreach (var engine in _rotationEngines)
            {
                foreach (Entity entity in engine.EntitiesEngine.GetAllEntities().Array)
                {
                    engine.SetVisible(entity, true);
                }
            }
        }

        /// <summary>
        /// Does nothing when no icons are pending. Otherwise it sorts the pending icons by
        /// position, splits them into plus-spin, green, black and bank groups, and runs one
        /// sequence. The pending list is cleared only after the whole sequence finishes.
        /// </summary>
        public async Task StickIconsAsync()
        {
            if (_iconsToStick.Count == 0)
            {
                return;
            }

            _iconsToStick = _iconsProvider.SortByPosition(_iconsToStick);

            List<Slot242StickedIcon> plusSpinPigIcons = _iconsProvider.GetPlusSpinIcons(_iconsToStick);
            List<Slot242StickedIcon> copperPigIcons = _iconsProvider.GetGreenIcons(_iconsToStick);
            List<Slot242StickedIcon> redPigIcons = _iconsProvider.GetBlackIcons(_iconsToStick);
            List<Slot242StickedIcon> bankPigIcons = _iconsProvider.GetBankIcons(_iconsToStick);


            // The steps run strictly in order: the pre-win animation first, then bank, plus-spin,
            // copper and red pig animations.
            var sequenceAction = new SequenceInterval(
                GetPreWinAnimation(_iconsToStick, bankPigIcons),
                _bankController.GetBankPigAnimation(ref _stickedIcons, bankPigIcons),
                _bankController.GetPlusSpinPigAnimation(ref _stickedIcons, plusSpinPigIcons),
                _bankController.GetCopperPigAnimation(ref _stickedIcons, copperPigIcons),
                _bankController.GetRedPigAnimation(ref _stickedIcons, redPigIcons)
            );

            await _actionLauncher.StartActionAsync(sequenceAction);

            _iconsToStick.Clear();
        }

        public AbstractIntervalAction GetBankPigIconsWinAnimation()
        {
            // Reads bank pig icons from the current spin response. When there are none it returns
            // an empty action, so callers can always chain the result.
            IList<IconIndex> bankIcons = _iconsProvider.GetIcons(_spinResponse.Current, _bankIconController.IsBankPigIcon);
            if (bankIcons.Count == 0)
            {
                return new EmptyIntervalAction();
            }

            // Every bank icon is animated through the first reel engine, together with the bank
            // win sound, in parallel.
            List<AbstractIntervalAction> stickyAnimationActions = bankIcons.Select(x => GetStartIconAnimation(_engines.ReelEngines.First(), x, "anim")).ToList();
            stickyAnimationActions.Add(_controller.GetBankWinSoundAction());

            return new ParallelInterval(stickyAnimationActions);
        }

        /// <summary>
        /// The series completes only when the reel animation's completion callback sets Skip on the
        /// wait action, so its length matches the animation's length.
        /// </summary>
        public AbstractIntervalAction GetStartIconAnimation(ReelEngine reelEngine, IconIndex icon, string animation)
        {
            var waitAction = new WaitAction();
            var startIconAnimation = new FuncIntervalAction(() =>
            {
                Entity iconEntity = reelEngine.GetForceStopedEntity(icon.Reel, icon.Line);
                reelEngine.StartAnimation(iconEntity, animation, () => waitAction.Skip = true);

            }, true);

            return new SeriesAction(startIconAnimation, waitAction);
        }

        public void UpdatePigCounters()
        {
            // Uses the same fallback to the start-game spin response as icon loading.
            SpinResponse response = _spinResponse.Current ?? _startResponse.Response.SpinResponse;
            _controller.UpdateCounters(response);
        }

        private AbstractIntervalAction GetPreWinAnimation(List<Slot242StickedIcon> icons, List<Slot242StickedIcon> bankIcons)
        {
            var actions = new List<AbstractIntervalAction>();

            // Bank icons are excluded here because they get their own step in the sequence. If
            // nothing else remains, an empty action is returned.
            List<Slot242StickedIcon> winAnimationIcons = icons.Except(bankIcons).ToList();
            if (winAnimationIcons.Count == 0)
            {
                return new EmptyIntervalAction();
            }

            List<Slot242StickedIcon> blackIcons = _iconsProvider.GetBlackIcons(winAnimationIcons);
            actions.Add(_controller.GetEmeraldSoundAction(blackIcons.Count > 0));

            foreach (var icon in winAnimationIcons)
            {
                actions.Add(icon.IconScene.GetAnimation("additional_win"));
            }

            return new ParallelInterval(actions);
        }

        public AbstractIntervalAction GetWinAnimation()
        {
            // Plays "win" on every settled overlay together with the respin-end sound.
            List<AbstractIntervalAction> animationActions = _stickedIcons.Select(x => x.IconScene.GetAnimation("win")).ToList();
            animationActions.Add(_controller.GetRespinEndSoundAction());
            return new ParallelInterval(animationActions);
        }

        private async Task<AbstractNode> LoadStickyObjectAsync(string iconName, ReelEngine engine, int reelIndex, int lineIndex, CancellationToken token)
        {
            var control = await _slotUiControlFactory.CreateAndInitializeAsync<Slot287StickyUiControl>(token, iconName);
            // The overlay is placed at the reel's icon position and parented under the holder for
            // its line, so it moves with that holder.
            control.TransformModel.Position = engine.GetIconPositionOnReels(reelIndex);
            _stickyHolders[lineIndex].AddChild(control);

            return control;
        }

        /// <summary>
        /// Disposes the overlays in both the pending and settled lists, then makes every reel
        /// entity visible again to undo HideEntities.
        /// </summary>
        public void UnStickIcons()
        {
            _iconsToStick.ForEach(x => x.IconScene.RemoveFromParentAndDispose());
            _iconsToStick.Clear();

            _stickedIcons.ForEach(x => x.IconScene.RemoveFromParentAndDispose());
            _stickedIcons.Clear();

            ShowAllEntities();
        }

        public void Dispose()
        {
            // The event is detached only when engines were set, mirroring the subscription in
            // Initialize. The action launcher is disposed last.
            if (_rotationEngines != null)
            {
                _rotationEngines.First().ReelStoped -= OnRespinReelStopped;
            }

            if (_sceneProvider?.GameScene != null)
            {
                _sceneProvider.GameScene.ActiveChanged -= OnActiveChanged;
            }

            _actionLauncher?.Dispose();
        }
    }

    [NotUniquePerMoment(30)]
    [DynamicSlotResource("slot/{0}.object")]
    internal class Slot287StickyUiControl : UiControl
    {
        public Slot287StickyUiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }
    }
}
