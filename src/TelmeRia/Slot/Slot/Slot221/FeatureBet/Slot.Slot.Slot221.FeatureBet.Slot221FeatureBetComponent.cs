/*
 * Drives the feature bet UI. It builds the indicator from scene nodes and opens a bet selection
 * popup when the indicator is pressed, when a slot start popup's awaiter completes, or when a
 * bonus is cancelled outside the start condition. A pick in the popup writes
 * BetManager.FeatureBetId and broadcasts BetFeatureSelected. Once the popup finishes, the reel
 * frame under the anim icons holder is rebuilt to match the new id. Bet changes refresh the
 * indicator, and Dispose cancels popup and frame loads that are still pending.
 */
namespace TelmeRia.Slot.Slot.Slot221.FeatureBet
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using TelmeRia.Core.Conditions;
    using TelmeRia.Shared;
    using TelmeRia.Slot.Components.FeatureBet;
    using TelmeRia.Slot.Components.PopupsComponents;
    using TelmeRia.Slot.Events;
    using TelmeRia.Slot.Scene;
    using JetBrains.Annotations;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Widgets;
    using ReelsEngine.V2ToV3Migration;
    using Slots.Common;
    using Slots.Common.API.Model.Machine.Features;
    using Slots.Common.StagesBase;
    using Slots.Common.Utils;
    using Events = TelmeRia.Shared.Slot.Events.SlotEvents;
    using Monosyne.Ext;
    using BetEvents = TelmeRia.Slot.Events.BetEvents;

    internal class Slot221FeatureBetComponent : FeatureBetComponent<Slot221FeatureBetIndicator>, 
                                                IListener<Slot221Events.BonusCanceled>, 
                                                IListener<Events.BonusFinished>,
                                                IListener<Events.StartSlotPopup>,
                                                IListener<BetEvents.BetChanged>
    {
        private readonly SlotPopupController _slotPopupController;
        private readonly SlotUiControlFactory _uiControlFactory;
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly IStageHolder _stageHolder;

        /// <summary>
        /// Null until the first reel frame is loaded, which is what IsReelFrameInitialized tests.
        /// </summary>
        private AbstractNode _reelFrame;
        /// <summary>
        /// Owned by this component and cancelled in Dispose. Only the popup path uses it; frames
        /// built from Initialize or BonusFinished use the current stage's token instead.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Holds FeatureBetId + 1 of the frame now shown, and 0 while no frame has been loaded.
        /// </summary>
        private int _reelId;
        private Slot221FeatureBetPopup _popup;
        private bool IsReelFrameInitialized => _reelFrame != null;

        /// <summary>
        /// Virtual, so a subclass can place the reel frame under a different holder node.
        /// </summary>
        protected virtual string AnimIconsHolderName => "anim_icons_holder";

        public Slot221FeatureBetComponent([NotNull] IConditionProvider conditionProvider, [NotNull] SlotPopupController popupController, 
            [NotNull] SlotUiControlFactory uiControlFactory, [NotNull] ISlotSceneProvider sceneProvider, [NotNull]IStageHolder stageHolder) : base(conditionProvider)
        {
            _slotPopupController = popupController;
            _uiControlFactory = uiControlFactory;
            _sceneProvider = sceneProvider;
            _cancellationTokenSource = new CancellationTokenSource();
            _stageHolder = stageHolder;
        }

        public override void Initialize()
        {
            base.Initialize();
            // The frame is built here only when the start condition holds. Otherwise BonusFinished
            // or the popup path creates it later. The returned task is not awaited.
            if (OnStartCondition.IsSatisfied())
            {
                CreateAndInitializeReelFrame(_stageHolder.CurrentStage.StageCancellationToken);
            }
        }

        protected override Slot221FeatureBetIndicator CreateFeatureBetIndicator()
        {
            // Each node is looked up by its id in the slot scene: the indicator root, then its
            // button and bet text children.
            AbstractNode sceneObject = _sceneProvider.SlotScene.FindById<AbstractNode>("feature_bet_indicator");

            var button = sceneObject.FindById<AbstractButtonNode>("fb_btn");
            var betTxt = sceneObject.FindById<AbstractTextRendererNode>("bet_txt");

            return new Slot221FeatureBetIndicator( sceneObject, button, betTxt);
        }

        protected override void OnIndicatorPressed()
        {
            ShowBetSelectionPopup();
        }

        /// <summary>
        /// A cancelled bonus outside the start condition sends the player straight back to bet
        /// selection.
        /// </summary>
        public void Handle(Slot221Events.BonusCanceled e)
        {
            if (!OnStartCondition.IsSatisfied())
            {
                ShowBetSelectionPopup();
            }
        }

        /// <summary>
        /// Waits for the start popup's awaiter, so the bet popup appears only after that popup
        /// signals completion.
        /// </summary>
        public async void Handle(Events.StartSlotPopup message)
        {
            await message.Awaiter.Task;
            ShowBetSelectionPopup();
        }

        /// <summary>
        /// Makes sure a frame exists, covering the case where Initialize skipped it. The indicator
        /// is re-enabled only when the regular spin condition holds.
        /// </summary>
        public void Handle(Events.BonusFinished message)
        {
            if (!IsReelFrameInitialized)
            {
                CreateAndInitializeReelFrame(_stageHolder.CurrentStage.StageCancellationToken);
            }

            if (RegularSpinCondition.IsSatisfied())
            {
                EnableIndicator();
            }
        }

        /// <summary>
        /// The order is: create the popup, fill its values, subscribe, show it, then rebuild the
        /// reel frame for whatever id is current. Cancellation at any step is swallowed.
        /// </summary>
        protected async Task ShowBetSelectionPopup()
        {
            try
            {
                var token = _cancellationTokenSource.Token;
               _popup = await _uiControlFactory.CreateAndInitializeAsync<Slot221FeatureBetPopup>(token);

                // Entries are sorted by how many reels they contain, and each price is BetValue
                // times FeatureValue; for example, 2 × 500 gives 1000. A button's index in this
                // order is the id that OnFeatureSelected stores.
                var values = BetManager.FeatureBetValues
                    .OrderBy(i => i.Reels.Count)
                    .Select(i => i.BetValue * BetManager.FeatureValue)
                    .ToList();

                _popup.SetFeatureBetValues(values);

                // The subscription is made before showing so a pick is caught. The handler removes
                // itself when it runs.
                _popup.Selected += OnFeatureSelected;

                await _slotPopupController.ShowAsyncV3(_popup);
                // Runs after ShowAsyncV3 completes, so the comparison inside sees the id chosen in
                // the popup.
                await CreateAndInitializeReelFrame(token);
            }
            catch (OperationCanceledException)
            {

            }
        }

        private void OnFeatureSelected(int id)
        {
            // Unsubscribing first means a selection from this popup instance is applied only once.
            _popup.Selected -= OnFeatureSelected;
            BetManager.FeatureBetId = id;
            MachineEnvironment.EventAggregator.SendMessageAsync<Slot221Events.BetFeatureSelected>();
        }

        private async Task CreateAndInitializeReelFrame(CancellationToken token)
        {
            try
            {
                token.ThrowIfCancellationRequested();
                // A rebuild happens only when the chosen id differs from the one shown, or when
                // nothing is loaded yet. For example, FeatureBetId 2 gives _reelId 3, and a repeat
                // call with the same id does nothing.
                if (_reelId != BetManager.FeatureBetId+1 || _reelId == 0)
                {
                    var animHolder = MachineEnvironment.SlotScene.FindById(AnimIconsHolderName);
                    if (IsReelFrameInitialized)
                    {
                        // The old frame is removed first so only one frame sits in the holder.
                        animHolder.RemoveChild(_reelFrame);
                    }

                    _reelId = BetManager.FeatureBetId +1;
                    // The id string goes to the factory together with the reel view type, whose
                    // resource path contains a {0} placeholder.
                    _reelFrame = await _uiControlFactory.CreateAndInitializeAsync<Slot221FeatureBetReelView>(token, _reelId.ToString());
                    animHolder.AddChild(_reelFrame);
                }
            }
            catch (OperationCanceledException)
            {

            }
        }

        public void Handle(BetEvents.BetChanged message)
        {
            // Runs on every bet change, because the total feature value follows the bet.
            FeatureBetIndicator.UpdateView(BetManager.FeatureBetId, BetManager.TotalFeatureValue);
        }

        public override void Dispose()
        {
            // Cancelling before disposing makes pending awaits end with
            // OperationCanceledException, which the methods above catch.
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource.Dispose();
            base.Dispose();
        }
    }
}
