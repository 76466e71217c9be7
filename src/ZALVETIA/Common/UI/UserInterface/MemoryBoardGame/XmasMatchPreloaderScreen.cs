/*
 * Popup screen for the preloader scene. It resolves a fixed tree of nodes: card, fox, FakeBTN, two
 * elves and each elf's fox_repeat child. It then exposes one method per state-machine event those
 * nodes accept. It keeps no other state, so callers drive the animation by calling these methods
 * in whatever order the scene's states allow.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
	using static XmasMatchPreloaderScreen.States;

	[SceneResource("XmasMatch/Preloader/scene.object")]
	public class XmasMatchPreloaderScreen : PopupV3Layout<Unit>
	{
		/// <summary>
		/// Event names for the nodes below. Each literal sent by the methods matches one of these
		/// values.
		/// </summary>
		public static class States
		{
			public const string S1 = "s1",
			                    S2 = "s2",
			                    Preloader = "preloader",
			                    Empty = "empty",
			                    Default = "default",
					            PreloaderRepeat = "preloader_repeat",
					            Up = "up",
					            Dis = "dis";
		}

		protected ControlNode _card;
		protected ControlNode _fox;
		protected ButtonNode _fakeBTN;
		/// <summary>
		/// Both elves have a child with the same id fox_repeat. It is looked up inside each elf, so
		/// the two fields refer to different nodes.
		/// </summary>
		protected ControlNode _elf1, _elf2, _elf1fox_repeat, _elf2fox_repeat;

		public XmasMatchPreloaderScreen(ContainerNode node) : base(node)
		{
		}

		public  void Fox_S1()
		{
			_fox.StateMachine.SendEvent("s1");
		}

		public  void Fox_S2()
		{
			_fox.StateMachine.SendEvent("s2");
		}

		public  void Elf1_Preloader()
		{
			_elf1.StateMachine.SendEvent("preloader");
		}

		public  void Elf1_Empty()
		{
			_elf1.StateMachine.SendEvent("empty");
		}

		public  void Elf1foxRepeat_Default()
		{
			_elf1fox_repeat.StateMachine.SendEvent("default");
		}

		public  void Elf1foxRepeat_Preloader()
		{
			_elf1fox_repeat.StateMachine.SendEvent("preloader");
		}

		public  void Elf1foxRepeat_PreloaderRepeat()
		{
			_elf1fox_repeat.StateMachine.SendEvent("preloader_repeat");
		}

		public  void Elf2_Preloader()
		{
			_elf2.StateMachine.SendEvent("preloader");
		}

		public  void Elf2_Empty()
		{
			_elf2.StateMachine.SendEvent("empty");
		}

		public  void Elf2foxRepeat_Default()
		{
			_elf2fox_repeat.StateMachine.SendEvent("default");
		}

		public  void Elf2foxRepeat_Preloader()
		{
			_elf2fox_repeat.StateMachine.SendEvent("preloader");
		}

		public  void Elf2foxRepeat_PreloaderRepeat()
		{
			_elf2fox_repeat.StateMachine.SendEvent("preloader_repeat");
		}

		public void FakeBTN_Up()
		{
			_fakeBTN.StateMachine.SendEvent("up");
		}

		public void FakeBTN_Dis()
		{
			_fakeBTN.StateMachine.SendEvent("dis");
		}

		/// <summary>
		/// Lookups follow the scene nesting: card, then fox and FakeBTN, then the elves, then their
		/// fox_repeat children. Each parent must be found before its child, and base initialization
		/// runs last.
		/// </summary>
		protected override void InitializeComponents()
		{
			_card = _sceneObject.FindById<ControlNode>("card");
			_fox = _card.FindById<ControlNode>("fox");
			_fakeBTN = _card.FindById<ButtonNode>("FakeBTN");
			_elf1 = _fox.FindById<ControlNode>("elf1");
			_elf2 = _fox.FindById<ControlNode>("elf2");
			_elf1fox_repeat = _elf1.FindById<ControlNode>("fox_repeat");
			_elf2fox_repeat = _elf2.FindById<ControlNode>("fox_repeat");
			base.InitializeComponents();
		}
	}
}
