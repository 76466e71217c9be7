/*
 * Shows one contest state panel at a time inside its own container node, and passes updates, init
 * data, close, back navigation and reward display on to whichever state is active. SwitchToState
 * disposes the old state and builds the new one for the requested ContestState. It then hands the
 * new state the stored contest settings and, on the game thread, puts its node in the container
 * and copies its bounds. The panel starts in Coming. ContestPanelState is the shared base: it
 * builds the ContestUiControl, links the chest and extra-pick buttons to tooltip animations, and
 * fills icon holders with benefit icons asynchronously.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.Model;
using ZALVETIA.Common.UserInterface.Contests.Data;
using ZALVETIA.Common.UserInterface.Contests.Panels;
using ZALVETIA.Common.UserInterface.Popups.Buy.Coins;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons.Factory;
using Monosyne;
using Monosyne.Content;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Collectibles.CardPackages;
using Slots.Common.API.Model.Contests;
using Slots.Common.DeviceInfo;
using Slots.Common.FeatureChecker;
using Slots.Common.Navigation;
using Slots.Common.Screen;
using Core.Cache;
using Core.Http;

namespace ZALVETIA.Common.UserInterface.Contests
{
    public class ContestPanel : INavigationBackSupport, IDisposable
    {
        /// <summary>
        /// Not readonly because Dispose clears it; states created earlier keep their own reference.
        /// </summary>
        private IContestPanelEventHandler _eventHandler;
        private readonly IFeaturesChecker _featuresChecker;
        private readonly ILantavexDeviceInfo _deviceInfo;
        private readonly SlotsGame _game;
        private readonly IDispatcher _dispatcher;
        private readonly IHierarchicContentManager _contentManager;
        private readonly ContainerNode _containerNode;
        /// <summary>
        /// The active state; it becomes null when SwitchToState gets a value with no matching
        /// panel.
        /// </summary>
        private ContestPanelState _state;
        /// <summary>
        /// Holds the last requested state even when no panel was built for it.
        /// </summary>
        private ContestState _currentState;
        private ContestsSettingsResponse _contestsSettings;
        private readonly CacheManager _cacheManager;
        private readonly HttpClientFactory _httpClientFactory;
        private readonly IEventAggregator _eventAggregator;
        private readonly Func<IUserAvatarProvider> _userProfileAvatarProviderFunc;
        private readonly IContestsDataProvider _dataProvider;
        private readonly IUiControlFactory _controlFactory;
        private readonly IBenefitIconsUiControlFactory _benefitIconsUiControlFactory;
        private readonly SoundManager _soundManager;
        /// <summary>
        /// Raised whenever the current running panel raises its own ThresholdPassed (see
        /// CreateRunningPanel).
        /// </summary>
        public event Action ThresholdPassed;
        public ContainerNode ContainerNode => _containerNode;
        public ContestState CurrentState => _currentState;

        public ContestPanel(IHierarchicContentManager contentManager, IContestPanelEventHandler eventHandler, IFeaturesChecker featuresChecker,
                            ILantavexDeviceInfo deviceInfo, SlotsGame game, IDispatcher dispatcher, CacheManager cacheManager,
                            HttpClientFactory httpClientFactory, IEventAggregator eventAggregator,
                            Func<IUserAvatarProvider> userProfileAvatarProviderFunc, IContestsDataProvider dataProvider, IUiControlFactory controlFactory,
                            IBenefitIconsUiControlFactory benefitIconsUiControlFactory, SoundManager soundManager)
        {
            _eventHandler = eventHandler;
            _featuresChecker = featuresChecker;
            _deviceInfo = deviceInfo;
            _game = game;
            _dispatcher = dispatcher;
            _cacheManager = cacheManager;
            _httpClientFactory = httpClientFactory;
            _contentManager = contentManager;
            _eventAggregator = eventAggregator;
            _userProfileAvatarProviderFunc = userProfileAvatarProviderFunc;
            _dataProvider = dataProvider;
            _controlFactory = controlFactory;
            _benefitIconsUiControlFactory = benefitIconsUiControlFactory;
            _soundManager = soundManager;

            // Must exist before the SwitchToState call below, which adds the state's node to it.
            _containerNode = new ContainerNode(_game, 0);
            // Starting at None keeps the equality check in SwitchToState from skipping the first
            // switch to Coming.
            _currentState = ContestState.None;
            SwitchToState(ContestState.Coming);
        }

        /// <summary>
        /// Settings reach a state only when SwitchToState runs, so a call here does not change the
        /// already active state; the initial Coming state is built before any settings are set.
        /// </summary>
        public void SetContestSettings(ContestsSettingsResponse contestsSettings) => _contestsSettings = contestsSettings;

        public void Dispose()
        {
            _eventHandler = null;
            // Also disposes the injected content manager, so it must not be used after this panel
            // is disposed.
            _containerNode.RemoveFromParentAndDispose();
            _state?.Dispose();
            _contentManager?.Dispose();
        }

        public void SwitchToState(ContestState state)
        {
            // Switching to the current state does nothing, so a Running panel is not rebuilt by
            // asking for Running again.
            if (_currentState == state) return;

            // Detach the old node before disposing its state.
            if (_state?.ContainerNode != null)
                _containerNode.RemoveChild(_state.ContainerNode);
            _state?.Dispose();

            // Any other enum value yields null; after that, Update, Init, Close and OnNavigateBack
            // need a non-null state, while the reward methods check for null.
            _state = state switch
            {
                ContestState.Coming => new ContestComingPanel(_eventHandler, _controlFactory, _benefitIconsUiControlFactory, _soundManager),
                ContestState.NoRunning => new NoRunningContestPanel(_eventHandler, _controlFactory, _benefitIconsUiControlFactory, _soundManager),
                ContestState.LevelLimitation => new ContestLevelLimitationPanel(_eventHandler, _controlFactory, _benefitIconsUiControlFactory, _soundManager),
                ContestState.Running => CreateRunningPanel(),
                ContestState.Ended => new ContestEndedPanel(_eventHandler, _controlFactory, _benefitIconsUiControlFactory, _soundManager),
                ContestState.Login => new ContestLoginPanel(_eventHandler, _controlFactory, _benefitIconsUiControlFactory, _soundManager),
                _ => null
            };

            _currentState = state;
            // With no panel, the container keeps no state node, since the old one was removed
            // above.
            if (_state == null) return;

            _state.SetSettings(_contestsSettings);

            // SynchronizationContext.Send runs the delegate on the game thread and blocks until it
            // ends, so the scene change is complete when SwitchToState returns.
            _game.Platform.GameThreadEnvironment.SynchronizationContext.Send(_ =>
            {
                // Clears anything else left in the container so it holds only the new state's
                // node.
                _containerNode.RemoveAllChildren();
                _containerNode.AddChild(_state.ContainerNode);
                // The container takes the size of the state's scene root so the parent lays it out
                // correctly.
                _containerNode.BoundingRect = _state.RootSceneObject.BoundingRect;
                // Runs one update pass on the new node without advancing time.
                _state.ContainerNode.Update(GameTime.Zero);
            }, null);
        }

        private ContestPanelState CreateRunningPanel()
        {
            var runningPanel = new ContestRunningPanel(_game, _contentManager, _eventHandler, _featuresChecker, _deviceInfo,
                _cacheManager, _httpClientFactory, _eventAggregator, _userProfileAvatarProviderFunc, _dataProvider, _controlFactory, _benefitIconsUiControlFactory, _soundManager);
            // The lambda reads ThresholdPassed when it fires, so subscribers added to ContestPanel
            // later still get the event.
            runningPanel.ThresholdPassed += () => ThresholdPassed?.Invoke();
            return runningPanel;
        }

        public void Update(GameTime time) => _state.Update(time);

        public void Init(ContestUserListResponse info) => _state.Init(info);

        public void Update(ContestInfo info, CancellationToken token = default) => _state.Update(info, token);

        public void Close() => _state.Close();

        /// <summary>
        /// True means the active state handled back navigation; the base state returns false.
        /// </summary>
        public bool OnNavigateBack() => _state.HandleBack();

        public void SwitchToLoginState() => SwitchToState(ContestState.Login);

        /// <summary>
        /// Does nothing when no state panel exists.
        /// </summary>
        public async Task ShowCollectiblesReward(CardPackageTypeInfo packageInfo, int placesTo, bool isSpecificChest)
        {
            if (_state != null)
            {
                await _state.ShowCollectiblesReward(packageInfo, placesTo, isSpecificChest);
            }
        }
        
        public async Task ShowExtraPickReward(int placesTo)
        {
            if (_state != null)
            {
                await _state.ShowExtraPickReward(placesTo);
            }
        }
    }

    /// <summary>
    /// Base for every contest state; each instance owns one ContestUiControl, which it exposes as
    /// its container node.
    /// </summary>
    internal abstract class ContestPanelState : IDisposable
    {
        protected IContestPanelEventHandler EventHandler;
        protected IUiControlFactory UiControlFactory;
        protected IBenefitIconsUiControlFactory BenefitIconsUiControlFactory;
        protected SoundManager SoundManager;
        protected readonly ContestUiControl Panel;
        protected ContestsSettingsResponse ContestsSettings { get; private set; }

        protected ContestPanelState(IContestPanelEventHandler eventHandler, IUiControlFactory uiControlFactory, IBenefitIconsUiControlFactory benefitIconsUiControlFactory, SoundManager soundManager)
        {
            EventHandler = eventHandler;
            SoundManager = soundManager;
            UiControlFactory = uiControlFactory;
            BenefitIconsUiControlFactory = benefitIconsUiControlFactory;
            // The three Clicked subscriptions made next are removed in Dispose before the control
            // is disposed.
            Panel = UiControlFactory.CreateAndInitialize<ContestUiControl>();
            Panel.ChestButton.Clicked += OnChestButtonClicked;
            Panel.SpecialChestButton.Clicked += OnSpecialChestButtonClicked;
            Panel.ExtraPickButton.Clicked += OnExtraPickButtonClicked;
            // Empties the icon holders so they show only icons added later by the reward methods.
            Panel.SpecialChestIconHolder.RemoveAllChildren();
            Panel.ChestIconHolder.RemoveAllChildren();
            Panel.ExtraPicksIconHolder.RemoveAllChildren();
        }

        /// <summary>
        /// Each button handler puts its element in the static state and then plays the matching
        /// tooltip appear animation.
        /// </summary>
        private void OnChestButtonClicked()
        {
            Panel.ChestStates_Static();
            Panel.ChestTooltipStates_Appear();
        }

        private void OnSpecialChestButtonClicked()
        {
            Panel.SpecialChestStates_Static();
            Panel.SpecialChestTooltipStates_Appear();
        }

        private void OnExtraPickButtonClicked()
        {
            Panel.ExtraPicks_Static();
            Panel.ExtraPicksTooltipStates_Appear();
        }

        public ContainerNode ContainerNode => Panel;
        public ContainerNode RootSceneObject => Panel.SceneRoot;

        /// <summary>
        /// No-op defaults; each subclass overrides only the calls it needs.
        /// </summary>
        public virtual void Update(GameTime time) { }
        public virtual void Init(ContestUserListResponse info) { }
        public virtual void Update(ContestInfo contest, CancellationToken token = default) { }
        public virtual void Close() { }
        public virtual bool HandleBack() => false;

        /// <summary>
        /// Unsubscribes before disposing so no handler stays on a disposed control.
        /// </summary>
        public virtual void Dispose()
        {
            Panel.ChestButton.Clicked -= OnChestButtonClicked;
            Panel.SpecialChestButton.Clicked -= OnSpecialChestButtonClicked;
            Panel.ExtraPickButton.Clicked -= OnExtraPickButtonClicked;
            Panel.Dispose();
        }

        public void SetSettings(ContestsSettingsResponse contestsSettings)
        {
            ContestsSettings = contestsSettings;
        }

        /// <summary>
        /// Special chests use the special holder, set the tooltip name and pass the package TypeId.
        /// For example, TypeId 5 reaches CreateBenefitIcons, which sees a nonzero value and calls
        /// GetBenefitIconUiControl(Chest, 5, Large). A TypeId of 0 falls back to the generic
        /// contest icon, as regular chests do.
        /// </summary>
        public async Task ShowCollectiblesReward(CardPackageTypeInfo packageInfo, int placesTo, bool isSpecificChest)
        {
            if (isSpecificChest)
            {
                Panel.SpecialTooltipRank = placesTo;
                Panel.Rewards_SpecialChest();
                Panel.TooltipChestName = packageInfo.Name;
                await AddBenefit(BenefitIconType.Chest, Panel.SpecialChestIconHolder, packageInfo.TypeId);
            }
            else
            {
                Panel.ChestTooltipRank = placesTo;
                Panel.Rewards_Chest();
                await AddBenefit(BenefitIconType.Chest, Panel.ChestIconHolder);
            }
        }
        
        /// <summary>
        /// Returns the AddBenefit task directly instead of awaiting it; the extra-picks icon is
        /// requested with value 0.
        /// </summary>
        public Task ShowExtraPickReward(int placesTo)
        {
            Panel.ExtraPicksTooltipRank = placesTo;
            Panel.Rewards_ExtraPicks();
            return AddBenefit(BenefitIconType.ExtraPicks, Panel.ExtraPicksIconHolder);
        }

        /// <summary>
        /// Awaits icon creation and then replaces all of the holder's children with the one icon.
        /// </summary>
        private async Task AddBenefit(BenefitIconType benefitIconType, ContainerNode iconHolder, int additionalValue = 0)
        {
            var temp = iconHolder;
            var icon = await CreateBenefitIcons(benefitIconType, additionalValue);
            temp.SetSingleChild(icon);
        }

        /// <summary>
        /// For a Chest, a nonzero value selects a specific icon and zero the generic contest icon.
        /// ExtraPicks always gets a large benefit icon. Any other type returns null, and AddBenefit
        /// passes that null to SetSingleChild.
        /// </summary>
        private async Task<UiControl> CreateBenefitIcons(BenefitIconType benefitIconType, int additionalValue = 0)
        {
            switch (benefitIconType)
            {
                case BenefitIconType.Chest:
                    if (additionalValue != 0)
                    {
                        return await BenefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.Chest, additionalValue, BenefitIconUiControlSize.Large);
                    }

                    return await BenefitIconsUiControlFactory.GetContestIconUiControl();
                case BenefitIconType.ExtraPicks:
                    return await BenefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.ExtraPicks, additionalValue, BenefitIconUiControlSize.Large);
            }

            return null;
        }
    }
}
