using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.API.Model.Payments;
using Slots.Common.Lobby.Model.Payments;
using Slots.Common.Network.Lobby;
using Slots.Common.PaymentsV2;
using Slots.Common.Scene.Components;
using Slots.Common.Screen;
using Slots.Common.StagesBase;
using XLog;
using ZALVETIA.Common.Bootstrapper;
using ZALVETIA.Common.Model.Payment;
using ZALVETIA.Common.UI.Model.SceneBehaviors;
using ZALVETIA.Common.UI.UserInterface.Popups.Buy.Coins;
using ZALVETIA.Common.UserInterface.Factory;
using ZALVETIA.Common.UserInterface.Popups;

namespace ZALVETIA.Common.UserInterface.TopPanel
{
    /// <summary>
    /// Shows the top panel (the screen factory's landscape one, made on the first show) over the lobby and over a
    /// machine, with the game session's level and coins, which it follows; as it shows, the server is asked for the
    /// user's status. Its clicks: buy coins and the balance open the store, about the about popup, rate us the
    /// marketplace's rate dialog, the sound check box turns the click sounds on or off, back over a machine is the
    /// stage's way back, the menu button rolls the menu down and up, options the logout popup, whose logout logs the
    /// player out. The store (BuyCoinsPopup) has a line for each coins package of the buy-coins payment page; a line's
    /// buy button buys its package through the payment facade, and ends with the purchase-successful popup (the store
    /// closes) or the purchase-failed one (cancelled, failed or refused). The panel's other clicks (rewards, personal
    /// offer, full screen, VIP box, deposit box, TRS menu) have no screen or action in the parts and stay unsubscribed.
    /// Popups are shown on the current stage's screen (a close button closes them) and close when it is left.
    /// </summary>
    public class TopPanelController
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("TopPanel");

        private readonly IScreenFactory _screenFactory;
        private readonly IUiControlFactory _uiControlFactory;
        private readonly IComponentManager _componentManager;
        private readonly IStageHolder _stageHolder;
        private readonly IGameSession _gameSession;
        private readonly UserStatusRequest _userStatusRequest;
        private readonly IPaymentPageProvider _paymentPageProvider;
        private readonly IPaymentFacade _paymentFacade;
        private readonly IApplicationMarketplace _marketplace;
        private readonly SoundManager _soundManager;
        private readonly BrivaRixGame _game;
        private ITopPanel _panel;
        private Action _back;
        private bool _menuExpanded;
        private bool _buying;

        public TopPanelController(IScreenFactory screenFactory, IUiControlFactory uiControlFactory, IComponentManager componentManager,
            IStageHolder stageHolder, IGameSession gameSession, UserStatusRequest userStatusRequest, IPaymentPageProvider paymentPageProvider,
            IPaymentFacade paymentFacade, IApplicationMarketplace marketplace, SoundManager soundManager, BrivaRixGame game)
        {
            _screenFactory = screenFactory;
            _uiControlFactory = uiControlFactory;
            _componentManager = componentManager;
            _stageHolder = stageHolder;
            _gameSession = gameSession;
            _userStatusRequest = userStatusRequest;
            _paymentPageProvider = paymentPageProvider;
            _paymentFacade = paymentFacade;
            _marketplace = marketplace;
            _soundManager = soundManager;
            _game = game;
        }

        /// <summary>
        /// Shows the panel in the state, above what is on screen; back is what its back button does (none in the lobby).
        /// </summary>
        public void Show(TopPanelState state, Action back = null)
        {
            if (_panel == null)
                Create();
            _back = back;
            _panel.SwitchToState(state);
            _panel.SetSoundCheckboxState(!SoundManager.DisableClickSound);
            _componentManager.Add(_panel.RootNode, new ComponentOption());
            UpdateStatus();
        }

        public void Hide()
        {
            _back = null;
            if (_panel != null)
                _componentManager.Remove(_panel.RootNode);
        }

        private void Create()
        {
            _panel = _screenFactory.TopPanelLandscape();
            _panel.InitializeData(_gameSession);
            _gameSession.CoinsChanged += _panel.UpdateCoins;
            _panel.BuyCoinsClick += OpenStore;
            _panel.CoinsClick += OpenStore;
            _panel.AboutClick += OpenAbout;
            _panel.RateUsClick += RateUs;
            _panel.SoundBtnClick += SwitchSound;
            _panel.BackClick += () => _back?.Invoke();
            _panel.MenuButtonClick += SwitchMenu;
            _panel.OptionsClick += AskLogout;
            _paymentFacade.Initialize();
        }

        /// <summary>
        /// Runs on the game thread; a failed request leaves the coins as they are.
        /// </summary>
        private async void UpdateStatus()
        {
            try
            {
                var status = await _userStatusRequest.GetUserStatusAsync(_stageHolder.CurrentStage.StageCancellationToken);
                _gameSession.UpdateData(status.userLevel, status.userStatus);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                Log.Warn("The user's status did not come", e);
            }
        }

        private async void OpenStore()
        {
            Log.Info("buy coins");
            var stage = _stageHolder.CurrentStage;
            try
            {
                var page = await _paymentPageProvider.GetPaymentPage(PaymentType.BuyCoins, stage.Screen, stage.StageCancellationToken);
                var store = _uiControlFactory.CreateAndInitialize<BuyCoinsPopup>();
                store.Level = _gameSession.CurrentLevel.ToString(CultureInfo.InvariantCulture);
                var funnelId = Guid.NewGuid().ToString("N");
                foreach (var (package, holder) in page.GetCurrencyInfos<CoinsCurrencyInfo>().Zip(store.LinesList))
                {
                    var line = _uiControlFactory.CreateAndInitialize<BuyCoinsSingleLineControl>();
                    line.Price = package.cost.ToString("$0.00", CultureInfo.InvariantCulture);
                    line.Amount = package.coins.ToCommaSeparatedString();
                    line.BuyButtonClicked += () => Buy(store, page.id, package, funnelId);
                    holder.AddChild(line);
                }
                await ShowAsync(store);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async void Buy(BuyCoinsPopup store, int pageId, CoinsCurrencyInfo package, string funnelId)
        {
            if (_buying)
                return;
            _buying = true;
            try
            {
                var bought = await _paymentFacade.Buy(ProductType.Coins, pageId, package, new TransactionSource(), PaymentType.BuyCoins, funnelId);
                if (bought != null)
                    store.Close(true);
                await ShowAsync(bought != null ? await _screenFactory.PurchaseSuccessfulPopup() : await _screenFactory.PurchaseFailedPopup());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                _buying = false;
            }
        }

        private async void OpenAbout()
        {
            Log.Info("about");
            try
            {
                await ShowAsync(await _screenFactory.AboutPopup());
            }
            catch (OperationCanceledException)
            {
            }
        }

        private void RateUs()
        {
            Log.Info("rate us");
            _marketplace.OpenRateDialog();
        }

        private void SwitchSound(bool on)
        {
            Log.Info("sound " + (on ? "on" : "off"));
            SoundManager.DisableClickSound = !on;
            _panel.SetSoundCheckboxState(on);
        }

        private void SwitchMenu()
        {
            _menuExpanded = !_menuExpanded;
            if (_menuExpanded)
            {
                _panel.ExpandMenuPanel();
                return;
            }
            _panel.RollUpMenuPanel();
            _panel.SwitchMenuBtnToDefaultState();
        }

        private async void AskLogout()
        {
            Log.Info("options");
            try
            {
                if (await ShowAsync(await _screenFactory.LogoutPopup()) != LogoutPopupResult.Logout)
                    return;
            }
            catch (OperationCanceledException)
            {
                return;
            }
            Log.Info("logging out");
            await _game.LogoutAsync();
        }

        /// <summary>
        /// Shows the popup on the current stage's screen until it closes (its close button closes it) or the stage is
        /// left, then disposes it.
        /// </summary>
        private async Task<T> ShowAsync<T>(IPopupV3<T> popup)
        {
            var stage = _stageHolder.CurrentStage;
            using (popup as IDisposable)
            using (var closeBehavior = new CloseBehavior(_soundManager))
            {
                closeBehavior.AttachTo(popup.Content);
                return await stage.Screen.ShowModalPopupV3Async(popup, stage.StageCancellationToken);
            }
        }
    }
}
