/*
 * Drives a swipeable banner group. PostInitialize creates one indicator per message in the
 * indicator row and a GroupSwipeHelper for the ribbon titles; a single message only gets its title
 * written. Touches on the swipe area become OnSwiped and OnClicked events, and outside code
 * answers with SwipeControlElementsToCurrent and the PlaceItem state triggers that move between
 * slots p1, p2 and p3. OnInitialize and PostInitialize use nodes found in InitializeComponents, so
 * that lookup has to run first.
 */
using ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels;
using ZALVETIA.Common.UserInterface.Panels.Mca;
using Monosyne;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Fsm;
using Monosyne.Input;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.LobbyService.InApp;
using Slots.Common.Models;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Panels.Mca
{
	[SceneResource("Panels/MCA/iconGroupTemplate.object")]
	[NotUniquePerMoment(12)]
	public class FaceLiftGroupUiControl : UiControl, IMcaUiControl, IDataView<FaceLiftGroupModel>
	{
		/// <summary>
		/// Event names for the scene state machines. The trigger methods below send the same
		/// strings as literals, so a rename has to change both.
		/// </summary>
		public static class States
		{
			public const string Center = "center";
			public const string Left = "left";
			public const string Right = "right";

			public const string Static = "static";
			public const string Change = "change";

			public const string Hide = "hide";
		}

		private List<UserMessage> _items;
		private FaceLiftGroupModel _model;
		private GroupSwipeHelper _swipeHelper;

		protected ControlNode _banner;
		protected ControlNode _placeItem;
		protected BitmapTextNode _price;
		protected BitmapTextNode _coins;
		protected ControlNode _ribbonState;
		protected MultilineBitmapTextNode _tRSPoints;
		protected LinearLayoutGroupNode _indicatorContainerFace;

		protected WidgetNode _swipeArea;
		protected ContainerNode _p3;
		protected ContainerNode _p2;
		protected ContainerNode _p1;
		protected ContainerNode _btnHolder;
		protected BitmapTextNode _currRibbonTitleTxt;
		protected BitmapTextNode _nextRibbonTitleTxt;

		public Size ItemSize { get; }
		public IReadOnlyList<GameComponent> Views { get; }
		public ContainerNode RootObject => this;
		public ContainerNode PlaceItem => _p2;
		public ContainerNode LeftPlaceItem => _p1;
		public ContainerNode RightPlaceItem => _p3;
		public BitmapTextNode Coins => _coins;
		public BitmapTextNode Price => _price;
		public MultilineBitmapTextNode TrsPoints => _tRSPoints;

		public event Action<SwipeDirection> OnSwiped;
		public event Action OnClicked;
		public AbstractState RightState { get; set; }
		public AbstractState LeftState { get; set; }

		/// <summary>
		/// One indicator per banner item, in item order. Dispose sets it to null, which stops a
		/// repeated Dispose from disposing them again.
		/// </summary>
		private List<FaceLiftIndicatorUiControl> _indicators = new List<FaceLiftIndicatorUiControl>();

		#region MonoBehaviour

		public FaceLiftGroupUiControl(ContainerNode root) : base(root)
		{
		}

		/// <summary>
		/// Returns at once when there are no indicators. That covers the single-item case, where
		/// _swipeHelper was never created, and calls made after Dispose. Otherwise the dot is lit
		/// before the title animation is awaited.
		/// </summary>
		public async Task SwipeControlElementsToCurrent(int currentBannerIndex)
		{
			if (_indicators == null || _indicators.Count == 0)
			{
				return;
			}
			IndicateCurrent(currentBannerIndex);
			await _swipeHelper.SwipeBannerTitleAsync(currentBannerIndex);
		}

		/// <summary>
		/// Lights only the indicator at the given index and turns every other one off. For three
		/// indicators and index 1 the result is off, on, off; an index out of range turns all of
		/// them off.
		/// </summary>
		private void IndicateCurrent(int currentBannerIndex)
		{
			for (var index = 0; index < _indicators.Count; index++)
			{
				if (index == currentBannerIndex)
				{
					_indicators[index].IndicatorFace_On();
				}
				else
				{
					_indicators[index].IndicatorFace_Off();
				}
			}
		}

		#endregion

		#region States

		public void HideTitle()
		{
			RibbonState_Hide();
		}

		public void PlaceItemCenterState()
		{
			PlaceItem_Center();
		}

		public void PlaceItemRightState()
		{
			PlaceItem_Right();
		}

		public void PlaceItemLeftState()
		{
			PlaceItem_Left();
		}

		#endregion

		public async Task PostInitialize(List<UserMessage> items, IUiControlFactory controlFactory)
		{
			_items = items;

			int itemsCount = items.Count;

			// A lone message shows its title statically and returns early, so it gets neither
			// indicators nor a swipe helper.
			if (itemsCount == 1)
			{
				_currRibbonTitleTxt.TextRenderer.Text = _items[0].Title;
				return;
			}

			// Indicators are created one at a time, each awaited, so the layout row and the list
			// keep item order. With zero items none are made, but the helper below is still
			// created.
			for (var index = 0; index < itemsCount; index++)
			{
				var indicator = await controlFactory.CreateAndInitializeAsync<FaceLiftIndicatorUiControl>();
				// It is horrible hack that we should use until the hack from widget adding and "IncreaseRetain" method had been deleted
				// That is bad because we should provide node to other parent, but We Cann't remove node because somebody already
				// remove it from "postInit hack", more proper it increases "retain counter"
				((indicator.BoundsLayout.Parent as ContainerNode))
					.RemoveChild(indicator.BoundsLayout, mode: ComponentRemoveMode.ByReparent);
				_indicatorContainerFace.AddLayoutElementAsChild(indicator.BoundsLayout);
				_indicators.Add(indicator);
			}

			// SwipeControlElementsToCurrent passes this helper each new index. It is given both
			// title texts, the ribbon node and the Change event name.
			_swipeHelper = new GroupSwipeHelper(_items, _currRibbonTitleTxt, _nextRibbonTitleTxt, _ribbonState,
				FaceLiftGroupUiControl.States.Change);
		}

		#region Overrides

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// The bounds come from the centre slot p2, not the whole banner, so the control
			// measures as one banner item.
			BoundingRect = _p2.BoundingRect;

			// Swipes pass their direction to OnSwiped. Taps are accepted before OnClicked is
			// raised. Any other touch event is ignored, and ?. skips events that have no
			// subscribers.
			_swipeArea.TouchEvent += (s, e) =>
			{
				if (e is SwipeEvent swipeEvent)
				{
					OnSwiped?.Invoke(swipeEvent.Direction);
				}
				else if (e is TapEvent tapEvent)
				{
					tapEvent.Accept();
					OnClicked?.Invoke();
				}
			};

			_coins.Visible = false;
			_price.Visible = false;
			_tRSPoints.Visible = false;

			// The item starts centred. The left and right states are then looked up in the same
			// state machine and exposed through LeftState and RightState.
			PlaceItemCenterState();

			LeftState = _placeItem.StateMachine.FindStateById(FaceLiftGroupUiControl.States.Left);
			RightState = _placeItem.StateMachine.FindStateById(FaceLiftGroupUiControl.States.Right);
		}

		public void SetData(FaceLiftGroupModel model)
		{
			_model = model;
		}

		/// <summary>
		/// Disposes each indicator, clears the list and removes this control from its parent in
		/// dispose mode, but only while the list is non-null. A repeated call goes straight to the
		/// base Dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (_indicators != null)
			{
				foreach (FaceLiftIndicatorUiControl indicator in _indicators)
				{
					indicator.Dispose();
				}
				_indicators = null;
				(this.Parent as ContainerNode)?.RemoveChild(this, mode: ComponentRemoveMode.Dispose);
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Node triggers

		public void PlaceItem_Center()
		{
			_placeItem.StateMachine.SendEvent("center");
		}

		public void PlaceItem_Left()
		{
			_placeItem.StateMachine.SendEvent("left");
		}

		public void PlaceItem_Right()
		{
			_placeItem.StateMachine.SendEvent("right");
		}

		public void RibbonState_Static()
		{
			_ribbonState.StateMachine.SendEvent("static");
		}

		public void RibbonState_Change()
		{
			_ribbonState.StateMachine.SendEvent("change");
		}

		public void RibbonState_Hide()
		{
			_ribbonState.StateMachine.SendEvent("hide");
		}

		#endregion

		/// <summary>
		/// Lookups are nested: banner first, then the nodes under it, then the swipe area and p1 to
		/// p3 under the place item, the titles under the ribbon and btnHolder under p2. Each parent
		/// must be found before its children, and the base call runs after every field is set.
		/// </summary>
		protected override void InitializeComponents()
		{
			_banner = _sceneObject.FindById<ControlNode>("Banner");
			_placeItem = _banner.FindById<ControlNode>("PlaceItem");
			_price = _banner.FindById<BitmapTextNode>("Price");
			_coins = _banner.FindById<BitmapTextNode>("Coins");
			_tRSPoints = _banner.FindById<MultilineBitmapTextNode>("TRSPoints");
			_indicatorContainerFace = _banner.FindById<LinearLayoutGroupNode>("IndicatorContainerFace");
			_ribbonState = _banner.FindById<ControlNode>("ribbonState");
			_swipeArea = _placeItem.FindById<WidgetNode>("SwipeArea");
			_p3 = _placeItem.FindById<ContainerNode>("p3");
			_p2 = _placeItem.FindById<ContainerNode>("p2");
			_p1 = _placeItem.FindById<ContainerNode>("p1");
			_currRibbonTitleTxt = _ribbonState.FindById<BitmapTextNode>("currRibbonTitleTxt");
			_nextRibbonTitleTxt = _ribbonState.FindById<BitmapTextNode>("nextRibbonTitleTxt");
			_btnHolder = _p2.FindById<ContainerNode>("btnHolder");

			base.InitializeComponents();
		}
	}
}
