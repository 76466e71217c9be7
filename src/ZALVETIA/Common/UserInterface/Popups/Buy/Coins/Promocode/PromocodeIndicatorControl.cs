/*
 * Drives the promocode indicator on the payment page. SetPromocodePercent writes the discount
 * text, and each other public method sends one States event to the indicator's state machine.
 * These events switch between the hidden, wave, applied and expired looks, with a separate show
 * event for applied and for expired.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.Popups.Buy.Coins.Promocode
{
	[SceneResource("Popups/PaymentPage/promocode.object", SceneAspect.Sd)]
	public class PromocodeIndicatorControl : UiControl
	{
		protected ControlNode _promocodeIndicator;
		protected BitmapTextNode _promocodePersentValue;

		public static class States
		{
			public const string Default = @"default";
			public const string WaveAnimation = @"wave_animation";
			public const string Hidden = @"hidden";
			public const string PromocodeApplied = @"promocode_applied";
			public const string PromocodeAppliedShow = @"promocode_applied_show";
			public const string PromocodeExpired = @"promocode_expired";
			public const string PromocodeExpiredShow = @"promocode_expired_show";
			
		}

		public PromocodeIndicatorControl(AbstractNode rootNode) : base(rootNode)
		{
		}

		/// <summary>
		/// percent is a fraction. It is multiplied by 100 and printed with the default double
		/// formatting, so 0.25 becomes "25% @" and 0.5 becomes "50% @".
		/// </summary>
		public void SetPromocodePercent(double percent)
		{
			_promocodePersentValue.TextRenderer.Text = $"{percent * 100}% @";
		}
		
		public void PromocodeIndicator_Default()
		{
			_promocodeIndicator.StateMachine.SendEvent(States.Default);
		}

		public void PromocodeIndicator_WaveAnimation()
		{
			_promocodeIndicator.StateMachine.SendEvent(States.WaveAnimation);
		}

		public void PromocodeIndicator_Hidden()
		{
			_promocodeIndicator.StateMachine.SendEvent(States.Hidden);
		}

		public void PromocodeIndicator_PromocodeApplied()
		{
			_promocodeIndicator.StateMachine.SendEvent(States.PromocodeApplied);
		}

		public void PromocodeIndicator_PromocodeAppliedShow()
		{
			_promocodeIndicator.StateMachine.SendEvent(States.PromocodeAppliedShow);
		}

		public void PromocodeIndicator_PromocodeExpired()
		{
			_promocodeIndicator.StateMachine.SendEvent(States.PromocodeExpired);
		}

		public void PromocodeIndicator_PromocodeExpiredShow()
		{
			_promocodeIndicator.StateMachine.SendEvent(States.PromocodeExpiredShow);
		}
		
		protected override void InitializeComponents()
		{
			// The text node is searched under PromocodeIndicator, so the indicator must be found
			// first. The ids here start with a capital letter and must match the scene object
			// exactly.
			_promocodeIndicator = _sceneObject.FindById<ControlNode>(@"PromocodeIndicator");
			_promocodePersentValue = _promocodeIndicator.FindById<BitmapTextNode>(@"PromocodePersentValue");
			
			base.InitializeComponents();
		}
	}
}
