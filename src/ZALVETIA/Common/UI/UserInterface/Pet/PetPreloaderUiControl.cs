/*
 * Wraps the pet preloader popup scene. InitializeComponents resolves the preloaderStates control,
 * the logo under it and the textStates control beside it. The four TextStates methods switch the
 * text state machine by sending one of four events. The popup's type argument is Unit, so it
 * returns no meaningful result.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    [DynamicSceneResource("{Pet}/Preloader/preloader.object")]
	public class PetPreloaderUiControl : PopupV3Layout<Unit>
	{
		/// <summary>
		/// Event names understood by the textStates state machine. The TextStates_* methods send
		/// matching string literals rather than these constants, so renaming a state means changing
		/// both places.
		/// </summary>
		public static class States
		{
			 public const string Text1 = "text1";
			 public const string Text2 = "text2";
			 public const string Text3 = "text3";
			 public const string Text4 = "text4";
		}

		protected ControlNode _preloaderStates;
		protected ContainerNode _logo;
		protected ControlNode _textStates;

        public PetPreloaderUiControl(ContainerNode node)
			: base(node)
        {
        }

		public void TextStates_Text1()
		{
			_textStates.StateMachine.SendEvent("text1");
		}

		public void TextStates_Text2()
		{
			_textStates.StateMachine.SendEvent("text2");
		}

		public void TextStates_Text3()
		{
			_textStates.StateMachine.SendEvent("text3");
		}

		public void TextStates_Text4()
		{
			_textStates.StateMachine.SendEvent("text4");
		}

		protected override void InitializeComponents()
		{
			// The lookups must run in this order, because logo and textStates are searched under
			// preloaderStates. The fields are assigned before the base call runs.
			_preloaderStates = _sceneObject.FindById<ControlNode>("preloaderStates");
			_logo = _preloaderStates.FindById<ContainerNode>("logo");
			_textStates = _preloaderStates.FindById<ControlNode>("textStates");
			base.InitializeComponents();
		}
	}
}
