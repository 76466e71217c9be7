/*
 * Binds the landscape footer scene to typed properties and event methods. InitializeComponents
 * must run before anything else is used: it looks up each node by id, searches for the indicator's
 * and spins panel's children inside those nodes, and then calls the base. Afterwards, callers read
 * the properties, drive node state machines through the Node_Event methods, and change the upgrade
 * button and max bet tooltip directly through the three setters.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace Slots.Common.SlotUi.Footer.Landscape
{
    /// <summary>
    /// The slot footer scene in landscape: its buttons, texts and holders are found by id, and each
    /// Node_State method posts the state's event to its node.
    /// </summary>
    [SceneResource("SlotFooter/Footer/scene.object")]
    public class FooterUiControl : UiControl, ISlotFooter
    {
        /// <summary>
        /// Protected, so subclasses can reach these nodes; they stay null until
        /// InitializeComponents runs.
        /// </summary>
        protected ControlNode _spinsPanel;
        protected ControlNode _indicator;
        protected ControlNode _betButton;
        protected ControlNode _upgradeBtnTooltip;
        /// <summary>
        /// Within this class, the upgrade button is changed only through the two SetUpgradeButton
        /// methods.
        /// </summary>
        protected ButtonNode _upgradeButton;

        public FooterUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// The control itself serves as the footer's root container.
        /// </summary>
        public ContainerNode RootComponent => this;

        /// <summary>
        /// Every property below has a private setter, so only InitializeComponents assigns it.
        /// </summary>
        public AbstractNode FooterBounds { get; private set; }

        public ButtonNode PaytableButton { get; private set; }

        public ButtonNode LinesIncreaseButton { get; private set; }

        public ButtonNode LinesDecreaseButton { get; private set; }

        public ButtonNode BetIncreaseButton { get; private set; }

        public ButtonNode BetDecreaseButton { get; private set; }

        public ButtonNode MaxLinesButton { get; private set; }

        public BitmapTextNode WinText { get; private set; }

        /// <summary>
        /// Looked up as a BitmapTextNode but exposed as AbstractNode, so callers get no text
        /// members without a cast.
        /// </summary>
        public AbstractNode TitleWinText { get; private set; }

        public BitmapTextNode TotalBetText { get; private set; }

        public BitmapTextNode BetText { get; private set; }

        public BitmapTextNode LinesText { get; private set; }

        public BitmapTextNode CoinsText { get; private set; }

        public BitmapTextNode InfoText { get; private set; }

        public ContainerNode WinHolder { get; private set; }

        /// <summary>
        /// CustomIndicatorHolder and BorderIndicator live inside the indicator node, not at the
        /// scene root.
        /// </summary>
        public ContainerNode CustomIndicatorHolder { get; private set; }

        public ContainerNode BorderIndicator { get; private set; }

        public ControlNode MaxBetTooltip { get; private set; }

        public ControlNode SkipTooltip { get; private set; }

        /// <summary>
        /// Found as a TextRendererNode inside the indicator and exposed as AbstractNode.
        /// </summary>
        public AbstractNode FreeSpinsText { get; private set; }

        /// <summary>
        /// The five spin buttons and the five spin texts pair by digit, 0 to 4, and all live inside
        /// the spins panel.
        /// </summary>
        public ButtonNode SpinsVal0Button { get; private set; }

        public ButtonNode SpinsVal1Button { get; private set; }

        public ButtonNode SpinsVal2Button { get; private set; }

        public ButtonNode SpinsVal3Button { get; private set; }

        public ButtonNode SpinsVal4Button { get; private set; }

        public BitmapTextNode SpinsText0 { get; private set; }

        public BitmapTextNode SpinsText1 { get; private set; }

        public BitmapTextNode SpinsText2 { get; private set; }

        public BitmapTextNode SpinsText3 { get; private set; }

        public BitmapTextNode SpinsText4 { get; private set; }

        protected override void InitializeComponents()
        {
            _spinsPanel = _sceneObject.FindById<ControlNode>("spinsPanel");
            _indicator = _sceneObject.FindById<ControlNode>("indicator");
            _betButton = _sceneObject.FindById<ControlNode>("betButton");
            _upgradeBtnTooltip = _sceneObject.FindById<ControlNode>("upgradeBtnTooltip");
            _upgradeButton = _sceneObject.FindById<ButtonNode>("upgradeButton");
            FooterBounds = _sceneObject.FindById<AbstractNode>("footerBounds");
            PaytableButton = _sceneObject.FindById<ButtonNode>("paytableButton");
            LinesIncreaseButton = _sceneObject.FindById<ButtonNode>("linesIncreaseButton");
            LinesDecreaseButton = _sceneObject.FindById<ButtonNode>("linesDecreaseButton");
            BetIncreaseButton = _sceneObject.FindById<ButtonNode>("betIncreaseButton");
            BetDecreaseButton = _sceneObject.FindById<ButtonNode>("betDecreaseButton");
            MaxLinesButton = _sceneObject.FindById<ButtonNode>("maxLinesButton");
            WinText = _sceneObject.FindById<BitmapTextNode>("winText");
            TitleWinText = _sceneObject.FindById<BitmapTextNode>("titleWinText");
            TotalBetText = _sceneObject.FindById<BitmapTextNode>("totalBetText");
            BetText = _sceneObject.FindById<BitmapTextNode>("betText");
            LinesText = _sceneObject.FindById<BitmapTextNode>("linesText");
            CoinsText = _sceneObject.FindById<BitmapTextNode>("coinsText");
            InfoText = _sceneObject.FindById<BitmapTextNode>("infoText");
            WinHolder = _sceneObject.FindById<ContainerNode>("winHolder");
            // These lookups search inside _indicator, assigned above, so they depend on it being
            // set first; moved earlier, they would dereference null.
            CustomIndicatorHolder = _indicator.FindById<ContainerNode>("customIndicatorHolder");
            BorderIndicator = _indicator.FindById<ContainerNode>("borderIndicator");
            MaxBetTooltip = _sceneObject.FindById<ControlNode>("maxBetTooltip");
            SkipTooltip = _sceneObject.FindById<ControlNode>("skipTooltip");
            FreeSpinsText = _indicator.FindById<TextRendererNode>("freeSpinsText");
            // The spin buttons and texts are searched inside _spinsPanel, assigned at the top of
            // this method.
            SpinsVal0Button = _spinsPanel.FindById<ButtonNode>("spinsVal0Button");
            SpinsVal1Button = _spinsPanel.FindById<ButtonNode>("spinsVal1Button");
            SpinsVal2Button = _spinsPanel.FindById<ButtonNode>("spinsVal2Button");
            SpinsVal3Button = _spinsPanel.FindById<ButtonNode>("spinsVal3Button");
            SpinsVal4Button = _spinsPanel.FindById<ButtonNode>("spinsVal4Button");
            SpinsText0 = _spinsPanel.FindById<BitmapTextNode>("spinsText0");
            SpinsText1 = _spinsPanel.FindById<BitmapTextNode>("spinsText1");
            SpinsText2 = _spinsPanel.FindById<BitmapTextNode>("spinsText2");
            SpinsText3 = _spinsPanel.FindById<BitmapTextNode>("spinsText3");
            SpinsText4 = _spinsPanel.FindById<BitmapTextNode>("spinsText4");
            // The base runs only after every field here is set.
            base.InitializeComponents();
        }

        /// <summary>
        /// Each Node_Event method posts one named event to that node's state machine. The state
        /// that follows is up to that state machine.
        /// </summary>
        public void SpinsPanel_ShowPanel() => _spinsPanel.PostStateMachineEvent("showPanel");

        public void SpinsPanel_HidePanel() => _spinsPanel.PostStateMachineEvent("hidePanel");

        public void Indicator_Empty() => _indicator.PostStateMachineEvent("empty");

        public void Indicator_CustomIndicator() => _indicator.PostStateMachineEvent("customIndicator");

        public void Indicator_Freespins() => _indicator.PostStateMachineEvent("freespins");

        public void Indicator_Pickstuff() => _indicator.PostStateMachineEvent("pickstuff");

        /// <summary>
        /// Bigbet and multiplier go to the scene root itself rather than to a child node.
        /// </summary>
        public void SceneRoot_Bigbet() => _sceneObject.PostStateMachineEvent("bigbet");

        public void SceneRoot_Multiplier() => _sceneObject.PostStateMachineEvent("multiplier");

        /// <summary>
        /// The bet button and the bet decrease button accept the same event names, upbigbet and
        /// disbigbet, but each call reaches one node only.
        /// </summary>
        public void BetButton_Upbigbet() => _betButton.PostStateMachineEvent("upbigbet");

        public void BetButton_Disbigbet() => _betButton.PostStateMachineEvent("disbigbet");

        public void BetDecreaseButton_Upbigbet() => BetDecreaseButton.PostStateMachineEvent("upbigbet");

        public void BetDecreaseButton_Disbigbet() => BetDecreaseButton.PostStateMachineEvent("disbigbet");

        /// <summary>
        /// Default is the event name shared by the upgrade tooltip and the max bet tooltip.
        /// </summary>
        public void UpgradeBtnTooltip_Default() => _upgradeBtnTooltip.PostStateMachineEvent("default");

        public void UpgradeBtnTooltip_Show() => _upgradeBtnTooltip.PostStateMachineEvent("show");

        public void MaxBetTooltip_Default() => MaxBetTooltip.PostStateMachineEvent("default");

        // The skip tooltip's states are "skip_show" and "skip_hide" (FreeFallFooter reads the active one).
        public void SkipTooltip_SkipShow() => SkipTooltip.PostStateMachineEvent("skip_show");

        public void SkipTooltip_SkipHide() => SkipTooltip.PostStateMachineEvent("skip_hide");

        public void HideMaxBetTooltip()
        {
            // Hides the node directly instead of posting an event, so its state machine is left in
            // whatever state it was in.
            MaxBetTooltip.Visible = false;
        }

        public void SetUpgradeButtonTouchable(bool touchable)
        {
            // Inverts the flag: touchable true sets Disabled to false.
            _upgradeButton.Disabled = !touchable;
        }

        public void SetUpgradeButtonVisibility(bool visible)
        {
            // Visibility is separate from touchability; hiding does not change Disabled.
            _upgradeButton.Visible = visible;
        }
    }
}
