/*
 * Drives the slot's farm button and opens the farm market popup. A crop flag combines with whether
 * the gem count can buy a card to choose the button's state suffix. The flag is set from the last
 * spin's effect feature, from the model's crop-state callback, from closed-popup messages and from
 * MarketPopupCloseEvent. CreateMonsterBookPopup builds the popup, model and presenter around one
 * cancellation token source, and routes balance updates to the game session and bonus purchases
 * into the bonus game.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.Slot.Slot185.FarmMarket.Events;
using TelmeRia.Slot.Slot.Slot185.FarmMarket.Farm;
using TelmeRia.Slot.Slot.Slot185.FarmMarket.Market;
using TelmeRia.Slot.Slot.Slot185.Progress;
using TelmeRia.Slot.SlotCommon.Slot163;
using TelmeRia.Slot.SlotMarket;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Scene.Resources.Slot;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

namespace TelmeRia.Slot.Slot.Slot185.FarmMarket
{
    internal class Slot185FarmMarketComponent : BaseSlotMarketComponent, IListener<MarketPopupCloseEvent>
    {
        /// <summary>
        /// Feature trigger type whose boolean values turn the crop flag on when any of them is
        /// true.
        /// </summary>
        private const string EffectTriggerType = "IS_NEED_EFFECT_MESSAGE";

        private readonly Slot163Config _config;
        private readonly Slot185ProgressCounter _progressCounter;

        private Slot185FarmMarketPresenter _presenter;
        /// <summary>
        /// When true, the button shows the crop state, which outranks the gem state in
        /// GetFarmButtonStatePostfix.
        /// </summary>
        private bool _canCrop;

        public Slot185FarmMarketComponent(ISlotMarketRequestHelper requestHelper, Slot163Config config, Slot185ProgressCounter progressCounter) 
            : base(requestHelper)
        {
            _config = config;
            _progressCounter = progressCounter;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Only the last spin result is inspected. Its values are cast to bool, and a single
            // true value is enough to enable the crop state and refresh the button.
            var feature = MachineEnvironment.ResponseWrapper.GameResponse.lastSpinResult.features.Find(f => f.triggerType == EffectTriggerType);
            if (feature != null && feature.values.Cast<bool>().Any(x => x))
            {
                SetButtonEffect(true);
                UpdateBookButton();
            }
        }

        public override void SetUIElements()
        {
            MarketButton = MachineEnvironment.SlotScene.FindById<ButtonNode>("btn_farm");
            MarketButton.Clicked += () => ShowMonsterBookPopup();
            Tutorial = MachineEnvironment.SlotScene.FindById<ControlNode>("tutorial_arrow");
            GemsText = MachineEnvironment.SlotScene.FindById<AbstractTextRendererNode>("drops_count");
        }

        protected override void SetGemsCount(int count)
        {
            // The progress counter is kept in step with the gem count before the base class stores
            // and shows it.
            _progressCounter.AvailableProgressAmount = count;
            base.SetGemsCount(count);
        }

        protected override async Task<BaseSlotMarketPopup> CreateMonsterBookPopup(StartGameResponse startGame)
        {
            // One token source goes to both the popup and the model, so the Cancel in the popup's
            // ClosePopup also reaches the model.
            var cancellationTokenSource = new CancellationTokenSource();
            // The cast yields null if the base helper is not a Slot185RequestHelperComponent;
            // popup and model both receive the cast result.
            var requestHelper = RequestHelper as Slot185RequestHelperComponent;

            var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<Slot185FarmMarketPopup>(cancellationTokenSource.Token);
            popup.SetEnvironments(MachineEnvironment, cancellationTokenSource, requestHelper, _config.MonsterBook.DelayAfterAllCardsOpened);
            popup.UpdateBalance += OnUpdateBalance;
            popup.OnBonusEntered += OnBonusEntered;

            var monsterBookModel = new Slot185FarmMarketModel(new SlotStoreItemsStorage("SLOT_185", MachineEnvironment.Storage), requestHelper, cancellationTokenSource);
            // The model writes crop availability straight into _canCrop without posting a button
            // state itself.
            monsterBookModel.UpdateCropState += SetButtonEffect;

            _presenter = new Slot185FarmMarketPresenter(popup, monsterBookModel);
            // The presenter starts from the spin response of the start-game call and the
            // component's current gem count.
            _presenter.Init(startGame.SpinResponse, GemsCount);

            return popup;
        }

        private void OnBonusEntered(CollectResponse response)
        {
            // The bonus game is started from the collect response, then the state machine restarts
            // with the response held by its Stop state.
            TryToStartBonusGame(response);
            GameStateMachine.DoStart(GameStateMachine.Stop.CurrentResponse);
        }

        /// <summary>
        /// Left empty, so the base class's deceleration handling does not run for this slot.
        /// </summary>
        public override void Handle(Decelerate message)
        {
        }

        public override void Handle(SlotEvents.PopupIsClosed message)
        {
            // This only switches the crop flag on; a false or missing feature keeps the previous
            // value.
            if (CurrentResponse.GetFeatureValues<bool>(EffectTriggerType).Any(x => x))
            {
                _canCrop = true;
            }
            
            base.Handle(message);
        }

        public void Handle(MarketPopupCloseEvent message)
        {
            // The popup reports whether any farm item is still ready to harvest, and that value
            // replaces the crop flag outright.
            _canCrop = message.CanHarvest;
            UpdateBookButton();
        }

        protected override void UpdateBookButton()
        {
            // The posted event is up, up2 or up3 depending on the suffix.
            var baseName = $"up{GetFarmButtonStatePostfix()}";
            MarketButton.PostStateMachineEvent(baseName);
        }

        protected override string GetDisabledState()
        {
            return base.GetDisabledState() + GetFarmButtonStatePostfix();
        }

        private void OnUpdateBalance(double win)
        {
            // The cast truncates toward zero, so a win of 12.7 adds 12 coins.
            MachineEnvironment.GameSession.AddToCoinsFromSlot((long) win);
        }

        private void SetButtonEffect(bool canCrop)
        {
            _canCrop = canCrop;
        }

        private string GetFarmButtonStatePostfix()
        {
            // Crop wins over gems. With enough gems and a crop ready the suffix is 3, with gems
            // only it is 2, and otherwise it is empty.
            var state = string.Empty;
            if (RequestHelper.IsEnoughGemsToBuyCard(GemsCount))
            {
                state = "2";
            }

            if (_canCrop)
            {
                state = "3";
            }

            return state;
        }
    }
}
