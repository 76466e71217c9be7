/*
 * Shows a confirmation tooltip on the boost payment page and turns the player's answer into a
 * PaymentPageAreYouSureType. Initialize fills in the price and multiplier texts and resets the
 * container and arrow animations. GetResult then plays the top or bottom appear animation and
 * waits until one of the three buttons or CloseTooltip completes the shared TaskCompletionSource.
 * It returns that answer only after the disappear animations finish. The remaining public methods
 * each send one States event to one node's state machine, and InitializeComponents must have found
 * the nodes before any of them run.
 */
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using ZALVETIA.Common.Model.BoostMode;

namespace ZALVETIA.Common.UserInterface.Popups.Buy.Coins.Boost
{
	[SceneResource("BoostMode/BoostPaymentPageAreYouSure/PaymentPageAreYouSureTooltip.object", SceneAspect.Sd)]

	public class BoostPaymentPageAreYouSureUiControl : UiControl
	{
		/// <summary>
		/// Replaced on each GetResult call and read by the button handlers and CloseTooltip. It
		/// stays null until the first GetResult, so earlier clicks do nothing. Once it is
		/// completed, further TrySetResult calls are ignored until the next GetResult.
		/// </summary>
		private TaskCompletionSource<PaymentPageAreYouSureType> _taskCompletionSource;
		
		protected ControlNode _areYouSureTooltip;
		protected ButtonNode _closeTouch;
		protected ControlNode _arrowRusAnim;
		protected ControlNode _areYouSureTooltipContainer;
		protected BitmapTextNode _priceTxt;
		/// <summary>
		/// Captured from _priceTxt on the first Initialize only, because afterwards the text holds
		/// a formatted price instead of the template. Later calls format each new price into this
		/// stored template.
		/// </summary>
		private string _priceFormat;
		protected BitmapTextNode _multiplierUp;
		protected ButtonNode _letDoItButton;
		protected ButtonNode _noButton;

		
		/// <summary>
		/// Event names sent to the nodes' state machines. Each string must match an event defined
		/// in the scene object, and DissapearAnimation posts three of these names as literals.
		/// </summary>
		public static class States
		{
			public const string Default = @"default";
			public const string Line0 = @"Line0";
			public const string Line1 = @"Line1";
			public const string Line2 = @"Line2";
			public const string Line3 = @"Line3";
			public const string Line4 = @"Line4";
			public const string Line5 = @"Line5";
			public const string Up = @"up";
			public const string DefaultArrow = @"defaultArrow";
			public const string AppearArrow = @"appearArrow";
			public const string IdleArrow = @"idleArrow";
			public const string DisappearArrow = @"disappearArrow";
			public const string DefauItAreYouSure = @"defauItAreYouSure";
			public const string AppearAreYouSureBottom = @"appearAreYouSureBottom";
			public const string DisappearAreYouSureBottom = @"disappearAreYouSureBottom";
			public const string AreYouSureBottom = @"areYouSureBottom";
			public const string AppearAreYouSureTop = @"appearAreYouSureTop";
			public const string DisappearAreYouSureTop = @"disappearAreYouSureTop";
			public const string AreYouSureTop = @"areYouSureTop";
		}

		public BoostPaymentPageAreYouSureUiControl(AbstractNode root) : base(root)
		{
		}

		/// <summary>
		/// The text of _priceTxt at the first call is kept as the format string, so every call
		/// shows its own price. Also resets the container and the arrow to their default states.
		/// </summary>
		public void Initialize(long pageMultiplier, long price)
		{
			if (_priceFormat == null)
			{
				_priceFormat = _priceTxt.TextRenderer.Text;
			}
			_priceTxt.TextRenderer.Text = string.Format(_priceFormat, price);
			// Puts the symbol from BoostPaymentPageUiControl in front of the multiplier, so
			// pageMultiplier 3 gives that symbol followed by "3".
			_multiplierUp.TextRenderer.Text =  BoostPaymentPageUiControl.MultiplierSymbol + pageMultiplier;
			AreYouSureTooltipContainer_DefauItAreYouSure();
			ArrowRusAnim_DefaultArrow();
		}
		
		protected override void OnInitialize()
		{
			base.OnInitialize();

			// Each button completes the pending request with its own answer. TrySetResult keeps
			// only the first answer, so a second click, even during the disappear animation,
			// changes nothing.
			_closeTouch.Clicked += () =>
			{
				_taskCompletionSource?.TrySetResult(PaymentPageAreYouSureType.NotDoAnything);
			};
			
			_noButton.Clicked += () =>
			{
				_taskCompletionSource?.TrySetResult(PaymentPageAreYouSureType.ContinueBuyCoins);
			};

			_letDoItButton.Clicked += () =>
			{ 
				_taskCompletionSource?.TrySetResult(PaymentPageAreYouSureType.SwitchToBoostedState);
			};
		}

		/// <summary>
		/// top picks the variant for both the appear and the disappear animation, so the two always
		/// match. For example, GetResult(true) plays appearAreYouSureTop with the arrow; after a
		/// tap on the no button it plays disappearAreYouSureTop and returns ContinueBuyCoins.
		/// </summary>
		public async Task<PaymentPageAreYouSureType> GetResult(bool top)
		{
			_taskCompletionSource = new TaskCompletionSource<PaymentPageAreYouSureType>();
			// The appear animation is started with SendEvent and not awaited, so a button can
			// answer before it ends.
			AppearAnimation(top);
			var result = await _taskCompletionSource.Task;
			// The answer is held back until the tooltip has finished hiding, so the caller acts
			// only after the disappear animations end.
			await DissapearAnimation(top);
			return result;
		}

		private void AppearAnimation(bool top)
		{
			if (top)
			{
				AreYouSureTooltipContainer_AppearAreYouSureTop();
			}
			else
			{
				AreYouSureTooltipContainer_AppearAreYouSureBottom();
			}
			ArrowRusAnim_AppearArrow();
		}

		private async Task DissapearAnimation(bool top)
		{
			Task animationAreYouSure;
			if (top)
			{
				// These literals equal States.DisappearAreYouSureTop and
				// States.DisappearAreYouSureBottom. Posting the event returns a task, so the end
				// of the animation can be awaited.
				animationAreYouSure = _areYouSureTooltipContainer.PostStateMachineEventAsync("disappearAreYouSureTop");
			}
			else
			{
				animationAreYouSure = _areYouSureTooltipContainer.PostStateMachineEventAsync("disappearAreYouSureBottom");
			}
			var animationAnim = _arrowRusAnim.PostStateMachineEventAsync("disappearArrow");
			
			// Both animations run at the same time. The tooltip is reset to its default state only
			// after both of them complete.
			await Task.WhenAll(animationAreYouSure,animationAnim);
			AreYouSureTooltip_Default();
		}

		public void CloseTooltip()
		{
			// Lets outside code dismiss the open tooltip; GetResult then plays the disappear
			// animation and returns NotDoAnythingBecauseOfToogleOn. When no request is pending,
			// nothing happens.
			_taskCompletionSource?.TrySetResult(PaymentPageAreYouSureType.NotDoAnythingBecauseOfToogleOn);
		}

		public void AreYouSureTooltip_Default()
		{
			_areYouSureTooltip.StateMachine.SendEvent(States.Default);
		}

		public void AreYouSureTooltip_Line0()
		{
			_areYouSureTooltip.StateMachine.SendEvent(States.Line0);
		}

		public void AreYouSureTooltip_Line1()
		{
			_areYouSureTooltip.StateMachine.SendEvent(States.Line1);
		}

		public void AreYouSureTooltip_Line2()
		{
			_areYouSureTooltip.StateMachine.SendEvent(States.Line2);
		}

		public void AreYouSureTooltip_Line3()
		{
			_areYouSureTooltip.StateMachine.SendEvent(States.Line3);
		}

		public void AreYouSureTooltip_Line4()
		{
			_areYouSureTooltip.StateMachine.SendEvent(States.Line4);
		}

		public void AreYouSureTooltip_Line5()
		{
			_areYouSureTooltip.StateMachine.SendEvent(States.Line5);
		}

		public void CloseTouch_Up()
		{
			_closeTouch.StateMachine.SendEvent(States.Up);
		}

		public void ArrowRusAnim_DefaultArrow()
		{
			_arrowRusAnim.StateMachine.SendEvent(States.DefaultArrow);
		}

		public void ArrowRusAnim_AppearArrow()
		{
			_arrowRusAnim.StateMachine.SendEvent(States.AppearArrow);
		}

		public void ArrowRusAnim_IdleArrow()
		{
			_arrowRusAnim.StateMachine.SendEvent(States.IdleArrow);
		}

		public void ArrowRusAnim_DisappearArrow()
		{
			_arrowRusAnim.StateMachine.SendEvent(States.DisappearArrow);
		}

		public void AreYouSureTooltipContainer_DefauItAreYouSure()
		{
			_areYouSureTooltipContainer.StateMachine.SendEvent(States.DefauItAreYouSure);
		}

		public void AreYouSureTooltipContainer_AppearAreYouSureBottom()
		{
			_areYouSureTooltipContainer.StateMachine.SendEvent(States.AppearAreYouSureBottom);
		}

		public void AreYouSureTooltipContainer_DisappearAreYouSureBottom()
		{
			_areYouSureTooltipContainer.StateMachine.SendEvent(States.DisappearAreYouSureBottom);
		}

		public void AreYouSureTooltipContainer_AreYouSureBottom()
		{
			_areYouSureTooltipContainer.StateMachine.SendEvent(States.AreYouSureBottom);
		}

		public void AreYouSureTooltipContainer_AppearAreYouSureTop()
		{
			_areYouSureTooltipContainer.StateMachine.SendEvent(States.AppearAreYouSureTop);
		}

		public void AreYouSureTooltipContainer_DisappearAreYouSureTop()
		{
			_areYouSureTooltipContainer.StateMachine.SendEvent(States.DisappearAreYouSureTop);
		}

		public void AreYouSureTooltipContainer_AreYouSureTop()
		{
			_areYouSureTooltipContainer.StateMachine.SendEvent(States.AreYouSureTop);
		}

		public void LetDoItButton_Up()
		{
			_letDoItButton.StateMachine.SendEvent(States.Up);
		}

		public void NoButton_Up()
		{
			_noButton.StateMachine.SendEvent(States.Up);
		}
		
		protected override void InitializeComponents()
		{
			// The lookups are nested: the close button, arrow and container are searched under
			// areYouSureTooltip, and the texts and two answer buttons under the container, so each
			// parent must be found first.
			_areYouSureTooltip = _sceneObject.FindById<ControlNode>(@"areYouSureTooltip");
			_closeTouch = _areYouSureTooltip.FindById<ButtonNode>(@"closeTouch");
			_arrowRusAnim = _areYouSureTooltip.FindById<ControlNode>(@"arrowRusAnim");
			_areYouSureTooltipContainer = _areYouSureTooltip.FindById<ControlNode>(@"areYouSureTooltipContainer");
			_priceTxt = _areYouSureTooltipContainer.FindById<BitmapTextNode>(@"priceTxt");
			_multiplierUp = _areYouSureTooltipContainer.FindById<BitmapTextNode>(@"multiplierUp");
			_letDoItButton = _areYouSureTooltipContainer.FindById<ButtonNode>(@"letDoItButton");
			_noButton = _areYouSureTooltipContainer.FindById<ButtonNode>(@"noButton");
			
			base.InitializeComponents();
		}

	}
}
