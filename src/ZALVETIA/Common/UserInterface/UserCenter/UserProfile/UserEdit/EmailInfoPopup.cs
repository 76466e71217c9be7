/*
 * A popup whose content switches between a sent state and a confirmed state. After construction
 * and the component lookup, PostInitialize picks the content state from the popup type and wires
 * the OK button to close the popup with an InAppResult of true. The public methods drive the
 * content and button state machines by sending the event strings in States.
 */
namespace ZALVETIA.Common.UserInterface.UserCenter.UserProfile.UserEdit
{
	using ZALVETIA.Common.UserInterface.Popups;
	using ZALVETIA.Common.UserInterface.Popups.InApp;
	using Monosyne.Fsm;
	using Monosyne.Scene.V3;
	using Monosyne.Scene.V3.Widgets;
	using Slots.Common.Scene.Resources;
	using XLog;

	[SceneResource("UserProfile/EmailInfoPopup/sceneEmailInfoPopup.object", SceneAspect.Pc)]
	public class EmailInfoPopup : PopupV3<InAppResult>
	{
		#region  States
		public static class States
		{
			public const string Default = "default";
			public const string Confirmed = "confirmed";
			public const string Sent = "sent";
			public const string Up = "up";
		}
		#endregion

		#region JS interface
		/// <summary>
		/// Must run after InitializeComponents, since it uses _content and _okBtn, which are found
		/// there.
		/// </summary>
		public void PostInitialize(EmailInfoPopupType popupType)
		{
			_popupType = popupType;
			switch(_popupType)
			{
				case EmailInfoPopupType.Sent:
					Content_Sent();
					break;
				case EmailInfoPopupType.Confirmed:
					Content_Confirmed();
					break;
				// Any other type only logs a warning and sends no content event, but the OK
				// handler below is still attached.
				default:
					Logger.Warn($"{_popupType} is unhandled value of {nameof(EmailInfoPopupType)}");
					break;
			}

			_okBtn.Clicked += () => Close(new InAppResult(true));
		}

		public void Content_Default() { _content.StateMachine.SendEvent(States.Default); }
		public void Content_Confirmed() { _content.StateMachine.SendEvent(States.Confirmed); }
		public void Content_Sent() { _content.StateMachine.SendEvent(States.Sent); }
		public void CloseBtn_Up() { _closeBtn.StateMachine.SendEvent(States.Up); }
		public void OkBtn_Up() { _okBtn.StateMachine.SendEvent(States.Up); }
		#endregion

		#region Content

		private static readonly Logger Logger = LogManager.Default.GetLogger(nameof(EmailInfoPopup));
		#endregion Content

		private EmailInfoPopupType _popupType;

		// in prefab
		protected ControlNode _content;
		protected ButtonNode _closeBtn;
		protected ButtonNode _okBtn;

		public EmailInfoPopup(ContainerNode root) : base(root) { }

		protected override void InitializeComponents()
		{
			_content = _sceneObject.FindById<ControlNode>("content");
			// Both buttons are searched for under the content node, so the content node must be
			// found first.
			_closeBtn = _content.FindById<ButtonNode>("CloseBtn");
			_okBtn = _content.FindById<ButtonNode>("OkBtn");

			base.InitializeComponents();
		}
	}
}
