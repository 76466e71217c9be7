/*
 * Wraps the coin purchase popup scene. InitializeComponents looks up each named node, first at the
 * scene root and then inside the nodes that contain them, and OnInitialize then builds the ordered
 * line list and forwards the total-rewards button click. Callers fill the popup through the holder
 * properties, the text setters and SetTotalRewardEnabled, and change its look by sending the
 * string events of States to the state machines of single nodes. LoadBackgroundAsync loads an
 * image from a URL into the background node, and Dispose empties the holders that callers fill
 * before the base disposal runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using ZALVETIA.Common.UserInterface.Popups;

using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

using Slots.Common.Images;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.Popups.Buy.Coins
{
    /// <summary>
    /// Binds the class to its scene object; the ids searched in InitializeComponents are looked up
    /// in this scene.
    /// </summary>
    [SceneResource("Popups/PaymentPage/sceneBuyCoins.object", SceneAspect.HD)]
    public class BuyCoinsPopup : PopupV3Layout<bool>, IBuyCoinsPopup
    {
        /// <summary>
        /// Node references assigned in InitializeComponents; the properties and methods below read
        /// them directly.
        /// </summary>
        protected ControlNode _backgroundDefault;
        protected ControlNode _background;
        protected ControlNode _totalRewards;
        protected ButtonNode _closeBtn;
        protected ControlNode _telraniaRewardLabel;
        protected ControlNode _line1;
        protected ControlNode _line0;
        protected ControlNode _line2;
        protected ControlNode _line3;
        protected ControlNode _line4;
        protected ControlNode _line5;
        protected BitmapTextNode _levelText;
        protected ControlNode _paymentPanel;
        protected ControlNode _boostHolder;
        protected ControlNode _promocodeHolder;
        protected ControlNode _giftsTooltipHolder;
        protected ControlNode _areYouSureTooltipHolder;
        protected ControlNode _boostTooltipHolder;
        protected ControlNode _storeBonusHolder;
        protected ControlNode _stampCardHolder;
        protected ControlNode _trTooltipHolder;
        protected ControlNode _telraniaRewardsTooltip;
        protected ButtonNode _totalRewardsButton;
        protected ButtonNode _telraniaRewardLabelButton;
        protected BitmapTextNode _percentPrText;
        protected ButtonNode _prTouch;
        protected ControlNode _changeTxt;
        protected BitmapTextNode _reward;
        protected BitmapTextNode _status;
        protected BitmapTextNode _level;

        /// <summary>
        /// Event names sent to the node state machines. One set serves several nodes: Up goes to
        /// the close, total-rewards, label and prTouch buttons, Hide and Show go to both the
        /// total-rewards node and the tooltip, and Default goes to the reward label.
        /// </summary>
        public static class States
        {

            public const string Hide = "hide";
            public const string Show = "show";
            public const string Up = "up";
            public const string Default = "default";
            public const string Bronze = "bronze";
            public const string Silver = "silver";
            public const string Gold = "gold";
            public const string Platinum = "platinum";
            public const string Diamond = "diamond";
            public const string BlackDiamond = "black_diamond";
            public const string RoyalDiamond = "royal_diamond";
            public const string PaymentPanelOff = "paymentPanelOff";
            public const string PaymentPanelOn = "paymentPanelOn";
            public const string Full = "full";
            public const string Title = "title";

        }

        /// <summary>
        /// Containers exposed so that callers can place their own content in them. Dispose later
        /// empties only four of them: boost, boost tooltip, total-reward tooltip and gifts tooltip.
        /// </summary>
        public ControlNode BoostHolder => _boostHolder;
        public ControlNode BoostTooltipHolder => _boostTooltipHolder;
        public ControlNode PromocodeHolder => _promocodeHolder;
        public ControlNode StoreDailyBonusHolder => _storeBonusHolder;
        public ControlNode StampCardHolder => _stampCardHolder;
        public ControlNode AreYouSureHolder => _areYouSureTooltipHolder;
        public ControlNode TotalRewardTooltipHolder => _trTooltipHolder;
        public ControlNode GiftsTooltipHolder => _giftsTooltipHolder;
        /// <summary>
        /// Filled once in OnInitialize with line0 to line5 in index order. The protected setter
        /// lets subclasses replace the list.
        /// </summary>
        public List<ControlNode> LinesList
        {
            get; protected set;
        }
        public event Action TotalRewardClicked;
        public event Action BuyButtonClicked;
        /// <summary>
        /// Always null, because this popup has no energy boost container; callers must handle null.
        /// </summary>
        public ContainerNode EnergyBoostHolder => null;

        /// <summary>
        /// Write-only. Sets the text of the percent node that InitializeComponents found inside the
        /// reward label.
        /// </summary>
        public string RewardPercent
        {
            set => _percentPrText.TextRenderer.Text = value;
        }

        /// <summary>
        /// Reads and writes the LevelText node directly, so nothing is cached here.
        /// </summary>
        public string Level
        {
            get => _levelText.TextRenderer.Text;
            set => _levelText.TextRenderer.Text = value;
        }

        public override OrientationInPortrait OrientationInPortrait => OrientationInPortrait.AlwaysVertically;

        public BuyCoinsPopup(ContainerNode rootNode)
            : base(rootNode)
        {

        }

        /// <summary>
        /// Posts toStateString to the reward label and writes the three strings into the status,
        /// level and reward texts inside the tooltip's changeTxt node. Clicking the label button
        /// then shows the tooltip, and clicking prTouch hides it. Each call adds both handlers
        /// again, so after two calls one click sends Show twice.
        /// </summary>
        public void SetTotalRewardEnabled(string toStateString, string stateToString,
            string userLevel, string rewardPercent)
        {
            _telraniaRewardLabel.PostStateMachineEvent(toStateString);

            _status.TextRenderer.Text = stateToString;
            _level.TextRenderer.Text = userLevel;
            _reward.TextRenderer.Text = rewardPercent;

            _telraniaRewardLabelButton.Clicked += TelraniaRewardsTooltip_Show;
            _prTouch.Clicked += TelraniaRewardsTooltip_Hide;
        }

        /// <summary>
        /// Only returns the label to Default. It changes none of the texts and leaves the handlers
        /// added by SetTotalRewardEnabled attached.
        /// </summary>
        public void SetTotalRewardDisabled()
        {
            _telraniaRewardLabel.PostStateMachineEvent(States.Default);
        }

        /// <summary>
        /// Uses fields assigned in InitializeComponents, so those lookups must already have run.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Built by index rather than in lookup order (line1 is found before line0), so
            // LinesList[0] is line0.
            LinesList = new List<ControlNode>
            {
                _line0, _line1, _line2, _line3, _line4, _line5
            };

            // The lambda reads TotalRewardClicked at click time. Handlers added after
            // initialization therefore still receive the click, and a click with no handlers does
            // nothing.
            _totalRewardsButton.Clicked += () => { TotalRewardClicked?.Invoke(); };
        }

        /// <summary>
        /// Returns false at once if the popup is already disposed, without calling the loader.
        /// Otherwise it returns the loader's result for loading backgroundUrl into the Background
        /// node. The disposal check runs only before the await.
        /// </summary>
        public async Task<bool> LoadBackgroundAsync(LoadImageHelper loadImageHelper, string backgroundUrl)
        {
            if (IsDisposed)
            {
                return false;
            }

            return await loadImageHelper.LoadImageAsync(_background, backgroundUrl);
        }

        /// <summary>
        /// Only disables the close button; nothing in this class enables it again.
        /// </summary>
        public void DisableCloseButton()
        {
            _closeBtn.Disabled = true;
        }

        /// <summary>
        /// Children of the four holders are removed only on explicit disposal, and before the base
        /// class disposes. The promocode, store bonus, stamp card and are-you-sure holders are not
        /// cleared here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _boostHolder.RemoveAllChildren();
                _boostTooltipHolder.RemoveAllChildren();
                _trTooltipHolder.RemoveAllChildren();
                _giftsTooltipHolder.RemoveAllChildren();
            }

            base.Dispose(disposing);
        }

        #region TotalRewards

        public void TotalRewards_Hide()
        {
            _totalRewards.StateMachine.SendEvent(States.Hide);
        }

        public void TotalRewards_Show()
        {
            _totalRewards.StateMachine.SendEvent(States.Show);
        }

        #endregion

        #region TotalRewardsButton

        public void TotalRewardsButton_Up()
        {
            _totalRewardsButton.StateMachine.SendEvent(States.Up);
        }

        #endregion

        #region CloseBtn

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(States.Up);
        }

        #endregion

        #region TelraniaRewardLabel

        /// <summary>
        /// Each tier method sends one fixed event to the label's state machine.
        /// SetTotalRewardEnabled reaches the same label with any string the caller chooses.
        /// </summary>
        public void TelraniaRewardLabel_Default()
        {
            _telraniaRewardLabel.StateMachine.SendEvent(States.Default);
        }

        public void TelraniaRewardLabel_Bronze()
        {
            _telraniaRewardLabel.StateMachine.SendEvent(States.Bronze);
        }

        public void TelraniaRewardLabel_Silver()
        {
            _telraniaRewardLabel.StateMachine.SendEvent(States.Silver);
        }

        public void TelraniaRewardLabel_Gold()
        {
            _telraniaRewardLabel.StateMachine.SendEvent(States.Gold);
        }

        public void TelraniaRewardLabel_Platinum()
        {
            _telraniaRewardLabel.StateMachine.SendEvent(States.Platinum);
        }

        public void TelraniaRewardLabel_Diamond()
        {
            _telraniaRewardLabel.StateMachine.SendEvent(States.Diamond);
        }

        public void TelraniaRewardLabel_BlackDiamond()
        {
            _telraniaRewardLabel.StateMachine.SendEvent(States.BlackDiamond);
        }

        public void TelraniaRewardLabel_RoyalDiamond()
        {
            _telraniaRewardLabel.StateMachine.SendEvent(States.RoyalDiamond);
        }

        #endregion

        #region TelraniaRewardLabelButton

        public void TelraniaRewardLabelButton_Up()
        {
            _telraniaRewardLabelButton.StateMachine.SendEvent(States.Up);
        }

        #endregion

        #region PaymentPanel

        public void PaymentPanel_PaymentPanelOff()
        {
            _paymentPanel.StateMachine.SendEvent(States.PaymentPanelOff);
        }

        public void PaymentPanel_PaymentPanelOn()
        {
            _paymentPanel.StateMachine.SendEvent(States.PaymentPanelOn);
        }

        #endregion

        #region TelraniaRewardsTooltip

        /// <summary>
        /// This is the same Hide/Show pair that prTouch and the label button trigger once
        /// SetTotalRewardEnabled has wired them.
        /// </summary>
        public void TelraniaRewardsTooltip_Hide()
        {
            _telraniaRewardsTooltip.StateMachine.SendEvent(States.Hide);
        }

        public void TelraniaRewardsTooltip_Show()
        {
            _telraniaRewardsTooltip.StateMachine.SendEvent(States.Show);
        }

        #endregion

        #region PrTouch

        public void PrTouch_Up()
        {
            _prTouch.StateMachine.SendEvent(States.Up);
        }

        #endregion

        #region ChangeTxt

        /// <summary>
        /// Switches the changeTxt node, which holds the reward, status and level texts, between its
        /// full and title events.
        /// </summary>
        public void ChangeTxt_Full()
        {
            _changeTxt.StateMachine.SendEvent(States.Full);
        }

        public void ChangeTxt_Title()
        {
            _changeTxt.StateMachine.SendEvent(States.Title);
        }

        #endregion


        #region Initialization

        /// <summary>
        /// Runs before base.InitializeComponents. Nested lookups depend on their parents, so
        /// _totalRewards, _telraniaRewardLabel, _telraniaRewardsTooltip and _changeTxt must be found
        /// before the ids searched inside them.
        /// </summary>
        protected override void InitializeComponents()
        {
            _backgroundDefault = _sceneObject.FindById<ControlNode>("BackgroundDefault");
            _background = _sceneObject.FindById<ControlNode>("Background");
            _totalRewards = _sceneObject.FindById<ControlNode>("TotalRewards");
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _telraniaRewardLabel = _sceneObject.FindById<ControlNode>("TelraniaRewardLabel");
            _line1 = _sceneObject.FindById<ControlNode>("line1");
            _line0 = _sceneObject.FindById<ControlNode>("line0");
            _line2 = _sceneObject.FindById<ControlNode>("line2");
            _line3 = _sceneObject.FindById<ControlNode>("line3");
            _line4 = _sceneObject.FindById<ControlNode>("line4");
            _line5 = _sceneObject.FindById<ControlNode>("line5");
            _levelText = _sceneObject.FindById<BitmapTextNode>("LevelText");
            _paymentPanel = _sceneObject.FindById<ControlNode>("paymentPanel");
            _boostHolder = _sceneObject.FindById<ControlNode>("boostHolder");
            _promocodeHolder = _sceneObject.FindById<ControlNode>("promocodeHolder");
            _giftsTooltipHolder = _sceneObject.FindById<ControlNode>("GiftsTooltipHolder");
            _areYouSureTooltipHolder = _sceneObject.FindById<ControlNode>("areYouSureTooltipHolder");
            _boostTooltipHolder = _sceneObject.FindById<ControlNode>("boostTooltipHolder");
            _storeBonusHolder = _sceneObject.FindById<ControlNode>("storeBonusHolder");
            _stampCardHolder = _sceneObject.FindById<ControlNode>("StampCardHolder");
            _trTooltipHolder = _sceneObject.FindById<ControlNode>("TrTooltipHolder");
            _telraniaRewardsTooltip = _sceneObject.FindById<ControlNode>("TelraniaRewardsTooltip");
            // From here on, ids are searched inside the parent nodes found above. A parent moved
            // below its children would leave FindById being called on a null field.
            _totalRewardsButton = _totalRewards.FindById<ButtonNode>("TotalRewardsButton");
            _telraniaRewardLabelButton = _telraniaRewardLabel.FindById<ButtonNode>("TelraniaRewardLabelButton");
            _percentPrText = _telraniaRewardLabel.FindById<BitmapTextNode>("PercentPrText");
            _prTouch = _telraniaRewardsTooltip.FindById<ButtonNode>("prTouch");
            _changeTxt = _telraniaRewardsTooltip.FindById<ControlNode>("changeTxt");
            _reward = _changeTxt.FindById<BitmapTextNode>("reward");
            _status = _changeTxt.FindById<BitmapTextNode>("status");
            _level = _changeTxt.FindById<BitmapTextNode>("level");

            // Called last, so the base component setup runs with every field of this class already
            // assigned.
            base.InitializeComponents();
        }

        #endregion
    }
}
