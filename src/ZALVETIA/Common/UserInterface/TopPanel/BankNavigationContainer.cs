/*
 * Declares the top panel and its drop-down menu. ITopPanel raises click events for its buttons and
 * exposes scene nodes where other code can attach widgets. It also takes updates such as coin
 * balance, inbox, offers, promotions and TRS status. Its MenuLayout returns an ITopPanelMenuLayout
 * that manages buttons by name, while ITopPanelMenuButtonItem and its VIP box variant describe
 * single menu entries.
 */
using System;
using Monosyne;

namespace ZALVETIA.Common.UserInterface.TopPanel
{
    /// <summary>
    /// Disposable, and it exposes IsDisposed so callers can check before touching a panel that may
    /// already be disposed.
    /// </summary>
    public interface ITopPanel : IDisposable
    {
        /// <summary>
        /// Parameterless click events: a subscriber learns only that the button was pressed.
        /// </summary>
        event Action            RewardsClick;
        event Action            BackClick;
        event Action            OptionsClick;
        event Action            AboutClick;
        event Action            RateUsClick;
        event Action		    BuyCoinsClick;
        event Action            PersonalOfferClick;
        event Action		    CoinsClick;
        event Action            MenuButtonClick;
        event Action            FullScreenClick;
        event Action            VipBoxClick;
        event Action            DepositBoxClick;
        /// <summary>
        /// Unlike the other click events, this one carries a bool.
        /// </summary>
        event Action<bool>      SoundBtnClick;
        event Action            TrsMenuButtonClick;

        Monosyne.Scene.V3.ContainerNode Node { get; }
        Monosyne.Scene.V3.ContainerNode RootNode { get; }
                
        Monosyne.Scene.V3.ControlNode Menu { get; }
        Monosyne.Scene.V3.Widgets.ButtonNode MenuButton { get; }

        Monosyne.Scene.V3.ControlNode XpBarHolder { get; }
        Monosyne.Scene.V3.ControlNode StatusBoostTooltip { get; }

        /// <summary>
        /// Settable from outside, unlike most members here, which are read-only.
        /// </summary>
        bool JackpotTopPanelVisible { get; set; }

        ITopPanelMenuLayout MenuLayout { get; }
        Monosyne.Size PanelSize { get; }

        Monosyne.Scene.V3.ControlNode DepositBoxInitialTooltip { get; }
        Monosyne.Scene.V3.ControlNode DepositBoxPromotionTooltip { get; }
        Monosyne.Scene.V3.ControlNode DepositBoxLockedTooltipPlaceholder { get; }
        Monosyne.Scene.V3.ControlNode VipBoxMessagesBubble { get; }
        Monosyne.Scene.V3.BitmapTextNode VipBoxMessagesText { get; }

        void InitializeData(Slots.Common.IGameSession gameSession);        
        void SwitchToState(TopPanelState state);
        
        /// <summary>
        /// Pairs by name with SetSalesButtonAsset, which takes a WebImageNode for the sale button.
        /// </summary>
        bool CustomSaleButtonSupported { get; }
        void SetSalesButtonAsset(Slots.Common.Models.WebImageNode button);

        /// <summary>
        /// Blink the balance
        /// </summary>
        void StartBlink();

        /// <summary>
        /// Stop blinking the balance
        /// </summary>
        void StopBlink();

        void UpdateCoins(long value);

        void UpdateInbox();
        /// <summary>
        /// Takes the offer expiration as a DateTime, whereas UpdateSaleTime takes no argument.
        /// </summary>
        void UpdatePersonalOfferState(DateTime expirationTime);

        void UpdatePromotions(ZALVETIA.Common.Model.Promotions.Types.StatusBoostInfo statusBoostInfo);
        void UpdateDepositBoxPromotions(ZALVETIA.Common.Model.Promotions.Types.DepositBoxPromotionsInfo promotionsInfo);

        /// <summary>
        /// Roll up top menu panel
        /// </summary>
        void RollUpMenuPanel();
        void ExpandMenuPanel();
        void SwitchToTrsState(Slots.Common.Managers.TotalRewardSocial.TrsStatusType currentStatus);
        void UpdateSaleTime();

        /// <summary>
        /// Receives a panel node and a button node together. The four animation methods after it
        /// come in pairs, one limited to the panel and one without that limit.
        /// </summary>
        void AddJackpotTopPanel(Monosyne.Scene.V3.AbstractNode jpTopPanel, Monosyne.Scene.V3.AbstractNode jpButton);
        void JackpotTopPanelAnimationShowOnlyPanel();
        void JackpotTopPanelAnimationHideOnlyPanel();
        void JackpotTopPanelAnimationShow();
        void JackpotTopPanelAnimationHide();

        /// <summary>
        /// This and the ControlNode and ContainerNode properties that follow are exposed as
        /// positions where code outside the panel can attach content.
        /// </summary>
        Monosyne.Scene.V3.Layout.LinearLayoutGroupNode IndicatorsContainer { get; }
        Monosyne.Scene.V3.ControlNode ChallengesIndicatorHolder { get; }

        Monosyne.Scene.V3.ContainerNode BoostModePlaceholder { get; }

        Monosyne.Scene.V3.ControlNode BoostTooltipPlaceholder { get; }
        Monosyne.Scene.V3.ControlNode BoostTooltipSwitchHolder { get; }
        Monosyne.Scene.V3.ControlNode UltraBoostEndedTooltipHolder { get; }
        Monosyne.Scene.V3.ControlNode BoostBuyButtonHolder { get; }

        Monosyne.Scene.V3.ControlNode CollectiblesToasterHolder { get; }

        Monosyne.Scene.V3.ControlNode TicketsPlaceholder { get; }
        Monosyne.Scene.V3.ControlNode TicketsTooltipHolder { get; }
        Monosyne.Scene.V3.ControlNode TicketsToasterHolder { get; }

        Monosyne.Scene.V3.ContainerNode TournamentsPlaceHolder { get; }
        
        void UpdateDailyStoreBonus(bool isAvailable);

        void SetSoundCheckboxState(bool soundIsEnabled);

        Monosyne.Scene.V3.ControlNode PegasusToasterHolder { get; }
        Monosyne.Scene.V3.ControlNode LevelUpToasterHolder { get; }
        Monosyne.Scene.V3.ControlNode PetToasterHolder { get; }

        /// <summary>
        /// WashMe coins increased animation placeholder
        /// </summary>
        Monosyne.Scene.V3.ControlNode WashMeCoinsUpdateAnimationHolder { get; }

        /// <summary>
        /// maxCount defaults to 99, so SetVipBoxV2MessagesCount(5) passes 5 and 99.
        /// </summary>
        void SetVipBoxV2MessagesCount(int count, int maxCount = 99);

        void SwitchMenuBtnToDefaultState();

        /// <summary>
        /// Same name and signature as the method on ITopPanelMenuLayout.
        /// </summary>
        void SetVipBoxButtonNoOfMessages(int noOfMessages);

        bool IsDisposed { get; }

        /// <summary>
        /// The last two flags default to false, so a call such as (true, false, true) leaves
        /// balanceIncreased and isInitialState false.
        /// </summary>
        void ShowWidgetAnimation(bool isMaxedOut, bool isResourceAvailable, bool isFeatureOpened,
                                    bool balanceIncreased = false, bool isInitialState = false);

        /// <summary>
        /// Setter-only: callers can hide the button but cannot read the state back through this
        /// interface.
        /// </summary>
        bool TelraniaRewardsButtonHidden { set; }
    }

    /// <summary>
    /// One menu entry. PostInitialize takes an index and a name matching the Index and ButtonName
    /// properties, and Load is separate.
    /// </summary>
    public interface ITopPanelMenuButtonItem : IDisposable
    {
        int                                          Index       { get; }
        int                                          Height      { get; }
        Monosyne.Scene.V3.Widgets.ButtonNode         Button      { get; }
        string                                       ButtonName  { get; }
        Monosyne.Scene.V3.AbstractNode               SceneObject { get; }
        void                                         Load();
        void                                         PostInitialize(int index, string buttonName);
    }

    /// <summary>
    /// GetButtonByName, RemoveButtonByName and AddButtonByName all key on the same button name
    /// string, while the sound checkbox has its own getter.
    /// </summary>
    public interface ITopPanelMenuLayout : IDisposable
    {
        Monosyne.Scene.V3.Widgets.ButtonNode GetButtonByName(string buttonName);
        void RemoveButtonByName(string buttonName);
        void AddButtonByName(string buttonName);
        Monosyne.Scene.V3.Widgets.CheckBoxNode GetSoundCheckBox();

        Monosyne.Scene.V3.AbstractNode AsSceneObject { get; }

        void SetVipBoxButtonNoOfMessages(int noOfMessages);
        /// <summary>
        /// Mirrors ITopPanel.SwitchToTrsState with the same TrsStatusType parameter.
        /// </summary>
        void SwitchToTrsState(Slots.Common.Managers.TotalRewardSocial.TrsStatusType currentStatus);
    }

    /// <summary>
    /// Adds a message bubble and text node of the same types as ITopPanel's VipBoxMessagesBubble
    /// and VipBoxMessagesText. Its IDisposable is already inherited.
    /// </summary>
    public interface ITopPanelMenuVipBoxButtonItem : ITopPanelMenuButtonItem, IDisposable
    {
        Monosyne.Scene.V3.ControlNode MessagesBubble { get; }
        Monosyne.Scene.V3.BitmapTextNode MessagesText { get; }
    }

    /// <summary>
    /// Lobby is value 0, so it is the value of an unset TopPanelState.
    /// </summary>
    public enum TopPanelState
    {
        Lobby,
        Plugin,
        LobbyGoldenRoom
    }
}
