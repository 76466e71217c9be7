/*
 * Connects the board panel screen to its scene: it looks up the named nodes, passes button clicks
 * out as events, and drives each node's state machine by sending string event names.
 * InitializeComponents first assigns every node field from the scene object, so all other members
 * depend on it having run. OnInitialize hooks up the map, spin and stop buttons. InitializeAsync
 * fills in the board title, round ribbon and prize animation, and hooks up the skip button. The
 * base class calls the protected overrides. The public Node_Event methods send one event each, and
 * Dispose frees the board and wheel contents.
 */
using System;
using System.Threading.Tasks;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI;
using Slots.Common.Infinity;
using Slots.Common.Scene.Resources;



namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.InfinityGame.BoardUI
{
    /// <summary>
    /// Ties the class to the scene object at this path with the default aspect;
    /// InitializeComponents searches that scene for the ids it uses.
    /// </summary>
    [SceneResource("MysticalSpiritsInfinity/BoardCommon/scene.object", SceneAspect.Default)]
    public class InfinityChallengeBoardPanelScreen : InfinityChallengeBoardPanelScreenBase
    {
        /// <summary>
        /// Event names sent to node state machines; each must match an event defined on the target
        /// node in the scene. Several nodes share one name, for example Up and Dis go to the spin,
        /// stop, skip, map and close buttons.
        /// </summary>
        public static class States  {
        
            public const string Init = "init";
        
            public const string Show = "show";
            public const string Shown = "shown";
            public const string Hide = "hide";
            
            public const string ShowValue = "showValue";
            public const string ShowValueAnimation = "showValueAnimation";
            public const string HideValue = "hideValue";
            
            public const string On = "on";
            public const string Off = "off";
        
            public const string Spin = "spin";
            public const string Stop = "stop";
        
            public const string Up = "up";
            public const string Dis = "dis";
            
            public const string Default = "default";
            public const string Regular = "regular";
            public const string Sale = "sale";
            public const string Increase = "increase";
            
            public const string SkipLastBoard = "skip_last_board";
            public const string SkipMaxAmount = "skip_max_amount";
            
            public const string Anim = "anim";
            public const string Loop = "loop";
        }
    
/// <summary>
/// These fields are null until InitializeComponents assigns them from the scene hierarchy.
/// </summary>
protected ControlNode _puzzleInfinityBoardCommon;
	protected BoundsLayoutElementNode _contentScale;
	protected ControlNode _wheelContainer;
	protected ControlNode _wheelButton;
	protected ControlNode _disabledSpinTooltip;
	protected ButtonNode _closeBtn;
	protected ButtonNode _skipMissionButton;
	protected ButtonNode _mapButton;
	protected ControlNode _prizePanel;
	protected ControlNode _ribbonRounds;
	protected BitmapTextNode _roundNumTxt;
	protected ControlNode _boardHolder;
	protected ContainerNode _wheelHolder;
	protected ControlNode _wedgeValue;
	protected ControlNode _getToFinishArrow;
	protected ButtonNode _spinButton;
	protected ButtonNode _stopButton;
	protected ControlNode _skipPriceRibbon;
	protected ControlNode _commonSkipNotification;
	protected ControlNode _tooltip_skip;
	protected LinearLayoutGroupNode _grandPrizeRewardHolder;
	protected BitmapTextNode _boardRewardTitle;
	protected LinearLayoutGroupNode _boardPrizeRewardHolder;
	protected BitmapTextNode _wedgeValueTxt;
	protected BitmapTextNode _arrowValue;
	protected BitmapTextNode _skipCardPriceTxt;
	protected BitmapTextNode _commonSkipNotificationTxt;
	protected ContainerNode _skipParticlesStartHolder;
	protected ControlNode _tooltipMsg;
	
	
	public override event Action MapButtonClicked;
	public override event Action SpinButtonClicked;
	public override event Action StopButtonClicked;
	public override event Action TutorialButtonClicked;
	public override event Action BuySkipCardClicked;
	
	protected override ControlNode BoardHolder => _boardHolder;
	
	protected override ContainerNode WheelHolder => _wheelHolder;
	
	protected override ControlNode WheelContainer => _wheelContainer;

	/// <summary>
	/// Both flags are fixed at true for this screen whatever the state.
	/// </summary>
	protected override bool IsToasterShowed => true;
	protected override bool IsToasterHidden => true;

	/// <summary>
	/// The root scene node stands for the whole screen.
	/// </summary>
	public override AbstractNode Node => _puzzleInfinityBoardCommon;
	
	public override LinearLayoutGroupNode GrandRewardHolder => _grandPrizeRewardHolder;
	public override LinearLayoutGroupNode BoardRewardHolder => _boardPrizeRewardHolder;

	public InfinityChallengeBoardPanelScreen(ContainerNode node) : base(node) { }

	/// <summary>
	/// Runs the base setup first, then fills in this screen's board title, prize animation, round
	/// ribbon and skip button.
	/// </summary>
	public override async Task InitializeAsync(InfinityChallengeBoardPanelScreenParams initParams)
	{
		await base.InitializeAsync(initParams);
		
		InitBoardName(initParams.BoardType);

		// The prize panel animation is started only when this is not the last board.
		StartRewardSwitchingAnimationIfNeeded(initParams.IsLastBoard);

		// The round ribbon is switched on only for later rounds. For example, round 3 sets the
		// text from ToOrdinal and sends On, while round 1 leaves the ribbon in its scene state.
		if (initParams.Round > 1)
		{
			_roundNumTxt.TextRenderer.Text = initParams.Round.ToOrdinal();
			RibbonRounds_On();
		}
		
		// The null-conditional invoke means a click with no subscribers does nothing.
		_skipMissionButton.Clicked += () =>
		{
			BuySkipCardClicked?.Invoke();
		};
	}
	
	protected override void CommonSkipNotificationIncrease()
	{
		CommonSkipNotification_Increase();
	}
	
	protected override void SetSkipNotificationText(string text)
	{
		_commonSkipNotificationTxt.TextRenderer.Text = text;
	}
	
	protected override void SetArrowValue(string text)
	{
		_arrowValue.TextRenderer.Text = text;
	}
	
	protected override void SetWedgeValue(string text)
	{
		_wedgeValueTxt.TextRenderer.Text = text;
	}
	
	protected override void GetToFinishArrowOn()
	{
		GetToFinishArrow_On();
	}
	
	protected override void EnableButtonState()
	{
		EnableButton();
	}

	protected override void DisableButtonState()
	{
		DisableButton();
	}
	
	protected override void WheelButtonStop()
	{
		WheelButton_Stop();
	}

	protected override void WheelButtonSpin()
	{
		WheelButton_Spin();
	}
	
	/// <summary>
	/// The message state is set before the tooltip is shown, so it opens with the last-board text.
	/// </summary>
	protected override void TooltipSkipShow()
	{
		TooltipMsg_SkipLastBoard();
		TooltipSkip_Show();
	}

	protected override void TooltipSkipHide()
	{
		TooltipSkip_Hide();
	}
	
	/// <summary>
	/// The wedge value show is started but not awaited; the returned task follows only the
	/// container's Show event.
	/// </summary>
	protected override Task ShowWheelContainer()
	{
		ShowWedgeValue();
		return _wheelContainer.PostStateMachineEventAsync(States.Show);
	}
	
	protected override Task HideWheelContainer()
	{
		return _wheelContainer.PostStateMachineEventAsync(States.Hide);
	}

	protected override Task HideWedgeValue()
	{
		return _wedgeValue.PostStateMachineEventAsync(States.HideValue);
	}

	/// <summary>
	/// If the value is already in ShowValue, this completes at once instead of posting the event
	/// again.
	/// </summary>
	protected override Task ShowWedgeValue()
	{
		if (_wedgeValue.IsInState(States.ShowValue))
		{
			return Task.CompletedTask;
		}
		
		return _wedgeValue.PostStateMachineEventAsync(States.ShowValue);
	}

	public override Task ShowValueAnimation()
	{
		return _wedgeValue.PostStateMachineEventAsync(States.ShowValueAnimation);
	}
	
	/// <summary>
	/// The segment id is shown as plain text, for example 7 becomes "7".
	/// </summary>
	public override void UpdateWheelValue(int segmentId)
	{
		SetWedgeValue(segmentId.ToString());
	}

	public override void DisabledSpinTooltipOff()
	{
		DisabledSpinTooltip_Off();
	}

	/// <summary>
	/// Shows the tooltip, moves the wheel button to its spin state and disables the spin button, in
	/// that order.
	/// </summary>
	public override void DisabledSpinTooltipOn()
	{
		DisabledSpinTooltip_On();
		WheelButton_Spin();
		SpinButton_Dis();
	}
	
	public override void SpinButtonDis()
	{
		SpinButton_Dis();
	}
	
	public override void SpinButtonUp()
	{
		SpinButton_Up();
	}
	
	public override void GetToFinishArrowOff()
	{
		GetToFinishArrow_Off();
	}

	public override void StopButtonUp()
	{
		StopButton_Up();
	}

	public override void StopButtonDis()
	{
		StopButton_Dis();
	}
	
	public override void BuySkipCardRegularState()
	{
		SkipPriceRibbon_Regular();
	}

	public override void BuySkipCardDefaultState()
	{
		SkipPriceRibbon_Default();
	}

	public override void BuySkipCardSaleState()
	{
		SkipPriceRibbon_Sale();
	}

	/// <summary>
	/// The price is formatted with comma grouping and its fractional part by the extension method.
	/// </summary>
	public override void UpdateBuySkipCardPrice(double price)
	{
		_skipCardPriceTxt.TextRenderer.Text = price.ToCommaSeparatedStringWithFractional();
	}

	/// <summary>
	/// Subscribes the map, spin and stop clicks once here, then sends Off so the finish arrow
	/// starts hidden.
	/// </summary>
	protected override void OnInitialize()
	{
		base.OnInitialize();
		_mapButton.Clicked += () =>
		{
			MapButtonClicked?.Invoke();
		};
		_spinButton.Clicked += () =>
		{
			SpinButtonClicked?.Invoke();
		};
		_stopButton.Clicked += () =>
		{
			StopButtonClicked?.Invoke();
		};

		GetToFinishArrow_Off();
	}
	
	/// <summary>
	/// Only on explicit disposal are the board and wheel holder children removed and disposed, and
	/// this happens before the base class tears down.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			_boardHolder.RemoveAllChildren(ComponentRemoveMode.Dispose);
			_wheelHolder.RemoveAllChildren(ComponentRemoveMode.Dispose);
		}
		
		base.Dispose(disposing);
	}
	
	/// <summary>
	/// Only the Disabled flag of the close, map and skip buttons changes; the spin and stop buttons
	/// are driven through their Up and Dis state events instead.
	/// </summary>
	private void EnableButton()
	{
		_closeBtn.Disabled = false;
		_mapButton.Disabled = false;
		_skipMissionButton.Disabled = false;
	}

	private void DisableButton()
	{
		_closeBtn.Disabled = true;
		_mapButton.Disabled = true;
		_skipMissionButton.Disabled = true;
	}

	private void InitBoardName(InfinityChallengeBoardType boardType)
	{
		_boardRewardTitle.TextRenderer.Text = boardType.String();
	}

	/// <summary>
	/// Sends Anim through the non-async post, so nothing waits for the animation.
	/// </summary>
	private void StartRewardSwitchingAnimationIfNeeded(bool isLastBoard)
	{
		if (!isLastBoard)
		{
			_prizePanel.PostStateMachineEvent(States.Anim);
		}
	}
    
    
	/// <summary>
	/// This method and the Node_Event methods below send the event straight through the node's
	/// StateMachine and return nothing. The overrides above use PostStateMachineEventAsync when a
	/// caller needs a task to await.
	/// </summary>
	public void WheelContainer_Init()
	{
		_wheelContainer.StateMachine.SendEvent(States.Init);
	}
	
	public void WheelContainer_Show()
	{
		_wheelContainer.StateMachine.SendEvent(States.Show);
	}
	
	public void WheelContainer_Shown()
	{
		_wheelContainer.StateMachine.SendEvent(States.Shown);
	}
	
	public void WheelContainer_Hide()
	{
		_wheelContainer.StateMachine.SendEvent(States.Hide);
	}
	
	
	
	
	public void WedgeValue_Init()
	{
		_wedgeValue.StateMachine.SendEvent(States.Init);
	}
	
	public void WedgeValue_ShowValue()
	{
		_wedgeValue.StateMachine.SendEvent(States.ShowValue);
	}
	
	public void WedgeValue_ShowValueAnimation()
	{
		_wedgeValue.StateMachine.SendEvent(States.ShowValueAnimation);
	}
	
	public void WedgeValue_HideValue()
	{
		_wedgeValue.StateMachine.SendEvent(States.HideValue);
	}
	
	
	
	
	/// <summary>
	/// Shows the arrow. The overrides reach it through GetToFinishArrowOn, and OnInitialize hides
	/// it again with GetToFinishArrow_Off.
	/// </summary>
	public void GetToFinishArrow_On()
	{
		_getToFinishArrow.StateMachine.SendEvent(States.On);
	}
	
	public void GetToFinishArrow_Off()
	{
		_getToFinishArrow.StateMachine.SendEvent(States.Off);
	}
	
	
	
	
	/// <summary>
	/// The Spin and Stop events switch which state the wheel button group is in, separate from the
	/// Up and Dis states of its inner spin and stop buttons.
	/// </summary>
	public void WheelButton_Spin()
	{
		_wheelButton.StateMachine.SendEvent(States.Spin);
	}
	
	public void WheelButton_Stop()
	{
		_wheelButton.StateMachine.SendEvent(States.Stop);
	}
	
	
	
	
	public void SpinButton_Up()
	{
		_spinButton.StateMachine.SendEvent(States.Up);
	}
	
	public void SpinButton_Dis()
	{
		_spinButton.StateMachine.SendEvent(States.Dis);
	}
	
	
	
	
	public void StopButton_Up()
	{
		_stopButton.StateMachine.SendEvent(States.Up);
	}
	
	public void StopButton_Dis()
	{
		_stopButton.StateMachine.SendEvent(States.Dis);
	}
	
	
	
	
	public void DisabledSpinTooltip_Off()
	{
		_disabledSpinTooltip.StateMachine.SendEvent(States.Off);
	}
	
	public void DisabledSpinTooltip_On()
	{
		_disabledSpinTooltip.StateMachine.SendEvent(States.On);
	}
	
	
	
	
	/// <summary>
	/// The close button has only an Up event here; its disabled state comes from the Disabled flag
	/// set in EnableButton and DisableButton.
	/// </summary>
	public void CloseBtn_Up()
	{
		_closeBtn.StateMachine.SendEvent(States.Up);
	}
	
	
	
	
	public void SkipMissionButton_Up()
	{
		_skipMissionButton.StateMachine.SendEvent(States.Up);
	}
	
	public void SkipMissionButton_Dis()
	{
		_skipMissionButton.StateMachine.SendEvent(States.Dis);
	}
	
	
	
	
	/// <summary>
	/// The three ribbon states match the BuySkipCard default, regular and sale overrides one to
	/// one.
	/// </summary>
	public void SkipPriceRibbon_Default()
	{
		_skipPriceRibbon.StateMachine.SendEvent(States.Default);
	}
	
	public void SkipPriceRibbon_Regular()
	{
		_skipPriceRibbon.StateMachine.SendEvent(States.Regular);
	}
	
	public void SkipPriceRibbon_Sale()
	{
		_skipPriceRibbon.StateMachine.SendEvent(States.Sale);
	}
	
	
	
	
	public void CommonSkipNotification_Default()
	{
		_commonSkipNotification.StateMachine.SendEvent(States.Default);
	}
	
	/// <summary>
	/// CommonSkipNotificationIncrease reaches this event; Default resets the notification.
	/// </summary>
	public void CommonSkipNotification_Increase()
	{
		_commonSkipNotification.StateMachine.SendEvent(States.Increase);
	}
	
	
	
	
	public void TooltipSkip_Hide()
	{
		_tooltip_skip.StateMachine.SendEvent(States.Hide);
	}
	
	public void TooltipSkip_Show()
	{
		_tooltip_skip.StateMachine.SendEvent(States.Show);
	}
	
	
	
	
	/// <summary>
	/// Selects which message the skip tooltip shows; TooltipSkipShow sends this before Show.
	/// </summary>
	public void TooltipMsg_SkipLastBoard()
	{
		_tooltipMsg.StateMachine.SendEvent(States.SkipLastBoard);
	}
	
	public void TooltipMsg_SkipMaxAmount()
	{
		_tooltipMsg.StateMachine.SendEvent(States.SkipMaxAmount);
	}
	
	
	
	
	public void MapButton_Up()
	{
		_mapButton.StateMachine.SendEvent(States.Up);
	}
	
	
	
	
	/// <summary>
	/// Init, Anim and Loop are sent to the prize panel directly; InitializeAsync sends Anim itself
	/// for boards that are not the last.
	/// </summary>
	public void PrizePanel_Init()
	{
		_prizePanel.StateMachine.SendEvent(States.Init);
	}
	
	public void PrizePanel_Anim()
	{
		_prizePanel.StateMachine.SendEvent(States.Anim);
	}
	
	public void PrizePanel_Loop()
	{
		_prizePanel.StateMachine.SendEvent(States.Loop);
	}
	
	
	
	
	public void RibbonRounds_Off()
	{
		_ribbonRounds.StateMachine.SendEvent(States.Off);
	}
	
	public void RibbonRounds_On()
	{
		_ribbonRounds.StateMachine.SendEvent(States.On);
	}
	

    /// <summary>
    /// The root is found on _sceneObject, and each child is then searched under the parent node it
    /// sits below in the scene. For example, spinButton is looked up under wheelButton, and
    /// skipCardPriceTxt under skipPriceRibbon. Parents must therefore be assigned before their
    /// children, as the line order here ensures.
    /// </summary>
    protected override void InitializeComponents()
    {
    _puzzleInfinityBoardCommon = _sceneObject.FindById<ControlNode>("PuzzleInfinityBoardCommon");
    _contentScale = _puzzleInfinityBoardCommon.FindById<BoundsLayoutElementNode>("contentScale");
    _wheelContainer = _puzzleInfinityBoardCommon.FindById<ControlNode>("wheelContainer");
    _wheelButton = _puzzleInfinityBoardCommon.FindById<ControlNode>("wheelButton");
    _disabledSpinTooltip = _puzzleInfinityBoardCommon.FindById<ControlNode>("disabledSpinTooltip");
    _closeBtn = _puzzleInfinityBoardCommon.FindById<ButtonNode>("CloseBtn");
    _skipMissionButton = _puzzleInfinityBoardCommon.FindById<ButtonNode>("skipMissionButton");
    _mapButton = _puzzleInfinityBoardCommon.FindById<ButtonNode>("mapButton");
    _prizePanel = _puzzleInfinityBoardCommon.FindById<ControlNode>("prizePanel");
    _ribbonRounds = _puzzleInfinityBoardCommon.FindById<ControlNode>("ribbonRounds");
    _roundNumTxt = _puzzleInfinityBoardCommon.FindById<BitmapTextNode>("roundNumTxt");
    // The board holder sits under contentScale, not directly under the root.
    _boardHolder = _contentScale.FindById<ControlNode>("boardHolder");
    _wheelHolder = _wheelContainer.FindById<ContainerNode>("wheelHolder");
    _wedgeValue = _wheelContainer.FindById<ControlNode>("wedgeValue");
    _getToFinishArrow = _wheelContainer.FindById<ControlNode>("getToFinishArrow");
    _spinButton = _wheelButton.FindById<ButtonNode>("spinButton");
    _stopButton = _wheelButton.FindById<ButtonNode>("stopButton");
    _skipPriceRibbon = _skipMissionButton.FindById<ControlNode>("skipPriceRibbon");
    _commonSkipNotification = _skipMissionButton.FindById<ControlNode>("commonSkipNotification");
    _tooltip_skip = _skipMissionButton.FindById<ControlNode>("tooltip_skip");
    _grandPrizeRewardHolder = _prizePanel.FindById<LinearLayoutGroupNode>("grandPrizeRewardHolder");
    _boardRewardTitle = _prizePanel.FindById<BitmapTextNode>("boardRewardTitle");
    _boardPrizeRewardHolder = _prizePanel.FindById<LinearLayoutGroupNode>("boardPrizeRewardHolder");
    _wedgeValueTxt = _wedgeValue.FindById<BitmapTextNode>("wedgeValueTxt");
    _arrowValue = _getToFinishArrow.FindById<BitmapTextNode>("arrowValue");
    _skipCardPriceTxt = _skipPriceRibbon.FindById<BitmapTextNode>("skipCardPriceTxt");
    _commonSkipNotificationTxt = _commonSkipNotification.FindById<BitmapTextNode>("commonSkipNotificationTxt");
    _skipParticlesStartHolder = _commonSkipNotification.FindById<ContainerNode>("skipParticlesStartHolder");
    _tooltipMsg = _tooltip_skip.FindById<ControlNode>("tooltipMsg");
    
			    // The base class is called only after every field is assigned, so any use it makes
			    // of BoardHolder, WheelHolder or WheelContainer gets the nodes found above.
			    base.InitializeComponents();
    }
}
}
