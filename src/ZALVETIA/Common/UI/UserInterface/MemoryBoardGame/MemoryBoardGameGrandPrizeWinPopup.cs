/*
 * Wraps the grand-prize board-complete popup. InitializeComponents resolves its nodes in one
 * chain, starting from the popup root and going through content, formula and coinsScaleReward.
 * Callers get the prize line and the fly-coins container through two properties. A click on the
 * collect button is passed on as OnCollectClicked.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using System;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
	[DynamicSceneResource("GrowingFortunes/MemoryBoardGame{GrandPrizeWin}Popup/sceneBoardCompletePopup.object")]
	public class MemoryBoardGameGrandPrizeWinPopup : PopupV3Layout<Monosyne.Unit>, IMemoryBoardGameWinPopup
	{
		public static class States
		{
			public const string Up = "up";
		}

		/// <summary>
		/// Root popup node; most other fields are looked up beneath it.
		/// </summary>
		protected ControlNode _sceneBoardCompletePopup;

		protected BitmapTextNode _coinPrise;

		protected ButtonNode _collectBtn;

		protected RenderStatesNode _content;

		protected RenderStatesNode _formula;

		protected ControlNode _item1;

		protected ControlNode _item2;

		protected ContainerNode _flyCoinsHolder;

		protected BitmapTextNode _title;

		protected BitmapTextNode _txt1;

		protected BitmapTextNode _txt2;

		protected ContainerNode _coinsScaleReward;

		protected LinearLayoutGroupNode _prizeLine;

		/// <summary>
		/// Raised on each collect-button click. With no subscriber, the ?. call skips the invoke
		/// and nothing happens.
		/// </summary>
		public event Action OnCollectClicked;

		/// <summary>
		/// The prize line sits inside formula and then coinsScaleReward, so callers fill it with
		/// prize items through this property rather than searching for it.
		/// </summary>
		public LinearLayoutGroupNode ItemsHolder => _prizeLine;

		public ContainerNode FlyCoinsHolder => _flyCoinsHolder;

		public MemoryBoardGameGrandPrizeWinPopup(ContainerNode node) : base(node)
		{
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// Every click goes through this delegate to whatever OnCollectClicked handlers are
			// attached at that moment.
			_collectBtn.Clicked += delegate
				{
					this.OnCollectClicked?.Invoke();
				};
		}

		public void CollectBtn_Up()
		{
			_collectBtn.StateMachine.SendEvent("up");
		}

		/// <summary>
		/// Title, txt1 and txt2 are searched under content, and coinsScaleReward under formula.
		/// Each parent must therefore be assigned before its children are looked up.
		/// </summary>
		protected override void InitializeComponents()
		{
			_sceneBoardCompletePopup = _sceneObject.FindById<ControlNode>("sceneBoardCompletePopup");
			_coinPrise = _sceneBoardCompletePopup.FindById<BitmapTextNode>("coinPrise");
			_collectBtn = _sceneBoardCompletePopup.FindById<ButtonNode>("CollectBtn");
			_content = _sceneBoardCompletePopup.FindById<RenderStatesNode>("content");
			_formula = _sceneBoardCompletePopup.FindById<RenderStatesNode>("formula");
			_item1 = _sceneBoardCompletePopup.FindById<ControlNode>("item1");
			_item2 = _sceneBoardCompletePopup.FindById<ControlNode>("item2");
			_flyCoinsHolder = _sceneBoardCompletePopup.FindById<ContainerNode>("flyCoinsHolder");
			_title = _content.FindById<BitmapTextNode>("title");
			_txt1 = _content.FindById<BitmapTextNode>("txt1");
			_txt2 = _content.FindById<BitmapTextNode>("txt2");
			_coinsScaleReward = _formula.FindById<ContainerNode>("coinsScaleReward");
			_prizeLine = _coinsScaleReward.FindById<LinearLayoutGroupNode>("prizeLine");
			base.InitializeComponents();
		}

		/// <summary>
		/// Explicit interface member, so interface callers reach base.Initialize through it.
		/// </summary>
		void IMemoryBoardGameWinPopup.Initialize()
		{
			base.Initialize();
		}
	}
}
