/*
 * Drives the crafting side panel scene object: it binds named nodes from the scene resource,
 * forwards button and touch input as events, and moves the panel between box, resource and dish
 * content by sending named events to nested state machines. InitializeComponents fills the node
 * fields by walking the scene tree from the outer state nodes inward, and OnInitialize then
 * attaches handlers to those nodes. Resource and dish lists share one layout container. Each
 * refill first runs ClearContent, which disposes the old rows and unwraps any scroll area, and a
 * resource list taller than the container is wrapped in a new scroll area. The async methods
 * return tasks for state transitions and row animations, joined with Task.WhenAll, while the many
 * one-line export methods each send one constant from States to one state machine.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Events;
using Monosyne.Fsm;
using Monosyne.Layouts.Elements;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.API.Model.Crafting;
using Slots.Common.Helpers;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

#endregion

namespace ZALVETIA.Common.UI.UserInterface.Crafting
{
    /// <summary>
    /// The attribute ties the class to the craftingPanel scene object. The ids looked up in
    /// InitializeComponents name nodes inside that resource, and the strings in States are passed
    /// unchanged to its state machines, so renaming a node or state there must be matched here.
    /// </summary>
    [SceneResource("Crafting/SidePanel/craftingPanel@.object", SceneAspect.Common)]
    public class CraftingSidePanelUiControl : UiControl
    {
        /// <summary>
        /// Scroll wrapper that AddScrollingArea creates only when a resource list overflows.
        /// ClearContent disposes it but never sets the field back to null, so its IsDisposed flag,
        /// not a null check, tells whether a live wrapper is present.
        /// </summary>
        private ScrollAreaNode _scrollArea;
        /// <summary>
        /// Amount by which the resource list's minimum layout height exceeds the container's
        /// height, or 0 when it fits. AddResourceControls sets it; AddScrollingArea uses it as the
        /// first scroll position, and the scroll touch handler plays its sound only while it is
        /// above 0.
        /// </summary>
        private int _scrollingAreaOffset;
        #region Files export

        #region export constant Crafting/SidePanel/craftingPanel@.object data

        /// <summary>
        /// Event and state names sent to the panel's state machines. One string is reused by
        /// several machines; Empty, for example, goes to the background, top background, panel
        /// container, pop-up, box, title, from and both sound machines. Changing a value therefore
        /// changes what every one of those machines receives. The new modifier hides a States
        /// member of the base control.
        /// </summary>
        public new static class States
        {
            /// <summary>
            /// Hide and Show go to the ready-dishes machines and the transition panel. Leaving Show
            /// on the ready-dishes machine is hooked in OnInitialize and raises
            /// DishReadyAnimationCompletedEvent.
            /// </summary>
            public const string Hide = "hide";
            public const string Show = "show";
            /// <summary>
            /// Initial, ResourceStatic and DishesStatic are the three layouts of the side panel
            /// machine, chosen by the Show...StaticContent methods and by ClearResourceBoxContent.
            /// </summary>
            public const string Initial = "initial";
            public const string ResourceStatic = "resourceStatic";
            public const string DishesStatic = "dishesStatic";
            public const string Empty = "empty";
            public const string Intro = "intro";
            public const string Outro = "outro";
            public const string Static = "static";
            public const string IntroDish = "introDish";
            public const string StaticDish = "staticDish";
            public const string OutroDish = "outroDish";
            public const string BtnEmpty = "btnEmpty";
            public const string BtnIntro = "btnIntro";
            public const string BtnOutro = "btnOutro";
            public const string BtnStatic = "btnStatic";
            public const string Up = "up";
            public const string BoxEmpty = "boxEmpty";
            public const string BoxIntro = "boxIntro";
            public const string BoxOutro = "boxOutro";
            public const string BoxStatic = "boxStatic";
            /// <summary>
            /// Box1 to Box12 are the opened-box visuals chosen by SetResourceData. Several box
            /// types share one visual, so there are fewer of these than box types, and Box1 is the
            /// fallback.
            /// </summary>
            public const string Box1 = "box1";
            public const string Box2 = "box2";
            public const string Box3 = "box3";
            public const string Box4 = "box4";
            public const string Box5 = "box5";
            public const string Box6 = "box6";
            public const string Box7 = "box7";
            public const string Box8 = "box8";
            public const string Box9 = "box9";
            public const string Box10 = "box10";
            public const string Box11 = "box11";
            public const string Box12 = "box12";
            public const string DishBtnEmpty = "dishBtnEmpty";
            public const string DishBtnIntro = "dishBtnIntro";
            public const string DishBtnOutro = "dishBtnOutro";
            public const string DishBtnStatic = "dishBtnStatic";
            public const string GoPrepare = "goPrepare";
            public const string GetIngredients = "getIngredients";
            /// <summary>
            /// Small through Crave name box types. PlayBoxFlyAnimationAsync sends the same one to
            /// both the box type machine and the title bar machine, which keeps the two in step.
            /// </summary>
            public const string Small = "small";
            public const string Large = "large";
            public const string Chunky = "chunky";
            public const string Jumbo = "jumbo";
            public const string Supreme = "supreme";
            public const string Ultimate = "ultimate";
            public const string Luxe = "luxe";
            public const string Deluxe = "deluxe";
            public const string Special = "special";
            public const string ThanksGiving = "thanksGiving";
            public const string Christmas = "christmas";
            public const string Black = "black";
            public const string Sweet = "sweet";
            public const string Elite = "elite";
            public const string Memorial = "memorial";
            public const string Crave = "crave";
            /// <summary>
            /// Sent only to the box type machine, by ResetAnimationStates, so that no box picture
            /// remains before a new type is chosen.
            /// </summary>
            public const string NoBox = "noBox";
            public const string Arrow1 = "arrow1";
            public const string Arrow2 = "arrow2";
            public const string On = "on";
        }

        #endregion

        #region linked nodes/vars (Crafting/SidePanel/craftingPanel@.object)
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _readyDishesCloseStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _sidePanelStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _popUpBoxStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _readyDishesStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _boxOpensSoundStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _scrollSoundStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _sidePanelBackgroundStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _btnAnimationStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _boxAnimationStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _dishBtnStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _topBackgroundStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _panelContainerStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: WidgetNode
        /// </summary>
        protected WidgetNode _swipeArea;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _transitionDishPanel;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _popUpStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _boxStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _titleStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _fromStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: BitmapTextNode
        /// </summary>
        protected BitmapTextNode _readyDishesNumber;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _arrowStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: RenderStatesNode
        /// </summary>
        protected RenderStatesNode _dishes;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ButtonNode
        /// </summary>
        protected ButtonNode _goToTrucksBtn;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _openedBoxStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _btnStates;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: RenderStatesNode
        /// </summary>
        protected RenderStatesNode _panelContainer;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _boxType;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: BitmapTextNode
        /// </summary>
        protected BitmapTextNode _animationResourceCountTxt;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ControlNode
        /// </summary>
        protected ControlNode _title_bar;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: MultilineBitmapTextNode
        /// </summary>
        protected MultilineBitmapTextNode _fromTxt;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: BitmapTextNode
        /// </summary>
        protected BitmapTextNode _staticResourceCountTxt;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ButtonNode
        /// </summary>
        protected ButtonNode _goPrepareBtn;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: ButtonNode
        /// </summary>
        protected ButtonNode _getIngredientsBtn;
        /// <summary>
        /// Id відноситься до тегу у файлі Crafting/SidePanel/craftingPanel@.object
        /// Nullable = true
        /// Type: LinearLayoutGroupNode
        /// </summary>
        protected LinearLayoutGroupNode _contentContainer;
        #endregion linked nodes/vars (Crafting/SidePanel/craftingPanel@.object)

        #endregion Files export

        /// <summary>
        /// Raised by both the go-to-trucks button and the go-prepare button, because both use one
        /// handler; a listener cannot tell which of them was clicked.
        /// </summary>
        public event Action OpenCraftPageEvent;
        /// <summary>
        /// Raised for plain touches and swipes on the swipe area; any other touch event type
        /// reaching the handler is ignored.
        /// </summary>
        public event Action SideBarTouchedEvent;
        /// <summary>
        /// Raised whenever the ready-dishes machine leaves its Show state, whatever event caused
        /// it. This includes the Hide sent by ShowReadyDishesAnimationAsync(false),
        /// PlayResourcesOutroAnimationAsync or ClearResourceBoxContent while Show is active.
        /// </summary>
        public event Action DishReadyAnimationCompletedEvent;
        /// <summary>
        /// Raised by the get-ingredients button.
        /// </summary>
        public event Action OpenPaymentPageEvent;

        /// <summary>
        /// The base class receives the root node; every node field stays null until
        /// InitializeComponents assigns it.
        /// </summary>
        public CraftingSidePanelUiControl(ContainerNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Dereferences nodes found in InitializeComponents, so those lookups must already have run
        /// and found their nodes before this method attaches any handler.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _goToTrucksBtn.Clicked += OnGoToTrucksBtnClicked;
            // The go-prepare button reuses the trucks handler, so it also raises
            // OpenCraftPageEvent rather than an event of its own.
            _goPrepareBtn.Clicked += OnGoToTrucksBtnClicked;
            _getIngredientsBtn.Clicked += OnGetIngredientsBtnClicked;

            _swipeArea.TouchEvent += OnSidePanelTouchEvent;
            // Hooks the Exited notification of the Show state object itself, so the handler runs
            // on leaving Show, not on entering it, and regardless of which event moved the
            // machine.
            _readyDishesStates.StateMachine.FindStateById(States.Show).Exited += OnDishReadyAnimationExited;
        }

        /// <summary>
        /// Wraps the content container in a new scroll area placed in the panel container. It
        /// requires the container to be a direct child of the panel container, which ClearContent
        /// guarantees when it runs first. contentSize carries only a height, with width 0, while
        /// touchableSize is the container's visible size, so touches are caught over the visible
        /// window even though the content inside is taller.
        /// </summary>
        private void AddScrollingArea(Size contentSize, Size touchableSize)
        {
            _scrollArea = new ScrollAreaNode(Game, contentSize);
            // Re-parenting order: the container leaves the panel container, goes into the scroll
            // area, and the scroll area then takes its place in the panel container.
            _panelContainer.RemoveChild(_contentContainer);
            _scrollArea.AddContent(_contentContainer);
            _panelContainer.AddChild(_scrollArea);
            _scrollArea.TouchableArea = new Rectangle(touchableSize);
            // The scroll touch handler is removed again in ClearContent before the wrapper is
            // disposed.
            _scrollArea.TouchEvent += OnScrollAreaTouchEvent;
            // Opens scrolled by the overflow. With a minimum content height of 900 and a visible
            // height of 600 the offset is 300, so the view is moved to (0, 300).
            _scrollArea.ScrollTo(new Vector2D(0, _scrollingAreaOffset));
        }

        /// <summary>
        /// Turns the Exited notification of the ready-dishes Show state into the parameterless
        /// completion event.
        /// </summary>
        private void OnDishReadyAnimationExited()
        {
            DishReadyAnimationCompletedEvent?.Invoke();
        }

        /// <summary>
        /// Writes the item count into the static counter and picks the opened-box visual. Chunky
        /// and Jumbo share Box2, and Luxe and Deluxe share Box5. Small, Large, Memorial and any
        /// value without a case all fall to Box1. The box type and title machines used by
        /// PlayBoxFlyAnimationAsync are not touched here.
        /// </summary>
        public void SetResourceData(CraftingBoxTypes packageType, int itemsCount)
        {
            // Shown as the plain integer with no clamping or formatting: 12 becomes "12", and a
            // negative count keeps its minus sign.
            _staticResourceCountTxt.TextLineRenderer.Text = itemsCount.ToString();

            switch (packageType)
            {
                case CraftingBoxTypes.Chunky:
                case CraftingBoxTypes.Jumbo:
                    OpenedBoxStates_Box2();
                    break;
                case CraftingBoxTypes.Supreme:
                    OpenedBoxStates_Box3();
                    break;
                case CraftingBoxTypes.Ultimate:
                    OpenedBoxStates_Box4();
                    break;
                case CraftingBoxTypes.Luxe:
                case CraftingBoxTypes.Deluxe:
                    OpenedBoxStates_Box5();
                    break;
                case CraftingBoxTypes.Special:
                    OpenedBoxStates_Box6();
                    break;
                case CraftingBoxTypes.ThanksGiving:
                    OpenedBoxStates_Box7();
                    break;
                case CraftingBoxTypes.Christmas:
                    OpenedBoxStates_Box8();
                    break;
                case CraftingBoxTypes.Black:
                    OpenedBoxStates_Box9();
                    break;
                case CraftingBoxTypes.Sweet:
                    OpenedBoxStates_Box10();
                    break;
                case CraftingBoxTypes.Elite:
                    OpenedBoxStates_Box11();
                    break;
                case CraftingBoxTypes.Crave:
                    OpenedBoxStates_Box12();
                    break;
                default:
                    OpenedBoxStates_Box1();
                    break;
            }
        }

        /// <summary>
        /// Only sets the text. Showing or hiding the ready-dishes group is done separately through
        /// ShowReadyDishesAnimationAsync or ReadyDishesStates_Hide.
        /// </summary>
        public void SetReadyDishes(int dishCount)
        {
            _readyDishesNumber.TextLineRenderer.Text = dishCount.ToString();
        }

        /// <summary>
        /// Maps the trigger to a fixed label. Rotation shows "SPIN", and MarketingCampaign,
        /// Campaign, Clot, SeasonPass and Chase all show "CHALLENGE". Legit shows "CHASE", and any
        /// value not listed shows "UNKNOWN".
        /// </summary>
        public void SetBoxSource(CraftingTriggerType trigger)
        {
            switch (trigger)
            {
                case CraftingTriggerType.Rotation:
                    _fromTxt.TextRenderer.Text = "SPIN";
                    break;
                case CraftingTriggerType.LevelUp:
                    _fromTxt.TextRenderer.Text = "LEVEL UP";
                    break;
                case CraftingTriggerType.Contest:
                    _fromTxt.TextRenderer.Text = "CONTEST";
                    break;
                case CraftingTriggerType.Payment:
                    _fromTxt.TextRenderer.Text = "PAYMENT";
                    break;
                case CraftingTriggerType.MarketingCampaign:
                case CraftingTriggerType.Campaign:
                case CraftingTriggerType.Clot:
                case CraftingTriggerType.SeasonPass:
                case CraftingTriggerType.Chase:
                    _fromTxt.TextRenderer.Text = "CHALLENGE";
                    break;
                case CraftingTriggerType.DailyQuest:
                    _fromTxt.TextRenderer.Text = "DAILY QUEST";
                    break;
                case CraftingTriggerType.Legit:
                    _fromTxt.TextRenderer.Text = "CHASE";
                    break;
                default:
                    _fromTxt.TextRenderer.Text = "UNKNOWN";
                    break;
            }
        }

        /// <summary>
        /// Replaces the content with resource rows and decides whether a scroll area is needed.
        /// ClearContent runs first so the old rows are disposed and the container is back under the
        /// panel container, which AddScrollingArea requires.
        /// </summary>
        public void AddResourceControls(List<CraftingSidePanelResourceUiControl> resourceControls)
        {
            ClearContent();
            foreach (var resourceControl in resourceControls)
            {
                // Rows are added in list order; an empty list leaves the container empty and the
                // offset at 0.
                _contentContainer.AddLayoutElementAsChild(resourceControl);
            }

            // Asks the layout group for the height its children need; that minimum is then
            // compared with the container's current bounding height.
            _contentContainer.AbstractLayoutGroup.GetElementInfo(out var elementInfo);

            // Overflow only, never negative. A minimum of 900 against a height of 600 gives 300,
            // while a minimum of 500 against 600 gives 0.
            _scrollingAreaOffset = elementInfo.Height.MinimumSize > _contentContainer.BoundingRect.Height
                ? elementInfo.Height.MinimumSize - _contentContainer.BoundingRect.Height
                : 0;

            // Lists that fit stay directly in the panel container with no scroll wrapper, so the
            // scroll sound handler is not attached for them.
            if (_scrollingAreaOffset > 0)
            {
                // The content size is built from the measured minimum height alone, and the
                // touchable size from the container's current bounds.
                AddScrollingArea(new Size(0, elementInfo.Height.MinimumSize), _contentContainer.BoundingRect.Size());
            }
        }

        /// <summary>
        /// Empties the shared container and undoes any scroll wrapping, leaving the container as a
        /// direct child of the panel container. Running it again with no live scroll area only
        /// clears the children again.
        /// </summary>
        private void ClearContent()
        {
            // Children are disposed, not just detached, so controls passed to AddResourceControls
            // or AddDishControls must not be used again after the next refill or after Dispose.
            _contentContainer.RemoveAllChildren(ComponentRemoveMode.Dispose);

            // Because the field is never reset, this disposed check is what stops the same scroll
            // area from being torn down twice.
            if (_scrollArea != null && !_scrollArea.IsDisposed)
            {
                _scrollArea.TouchEvent -= OnScrollAreaTouchEvent;
                // The container is detached from its current parent inside the scroll area before
                // that area is removed in dispose mode. This way it is no longer under the area
                // when the area is disposed, and it can be put back under the panel container.
                _contentContainer.Parent.RemoveChild(_contentContainer);
                _panelContainer.RemoveChild(_scrollArea, ComponentRemoveMode.Dispose);
                _panelContainer.AddChild(_contentContainer);
            }
        }

        /// <summary>
        /// Plays the scroll sound only for swipes, and only while the last resource list
        /// overflowed. Taps and every other event type fall through the switch unhandled.
        /// </summary>
        private void OnScrollAreaTouchEvent(WidgetNode arg1, AbstractTouchEvent arg2)
        {
            switch (arg2)
            {
                case SwipeEvent swipeEvent when _scrollingAreaOffset > 0:
                    // Sending Empty before On moves the sound machine out of On first. Each swipe
                    // therefore enters On again instead of sending On to a machine already in that
                    // state.
                    ScrollSoundStates_Empty();
                    ScrollSoundStates_On();
                    break;
            }
        }

        /// <summary>
        /// Shared by two buttons, so the event it raises says nothing about which one was pressed.
        /// </summary>
        private void OnGoToTrucksBtnClicked()
        {
            OpenCraftPageEvent?.Invoke();
        }

        private void OnGetIngredientsBtnClicked()
        {
            OpenPaymentPageEvent?.Invoke();
        }
        
        /// <summary>
        /// true sends GoPrepare and false sends GetIngredients to the machine that holds both the
        /// go-prepare and the get-ingredients buttons. The choice is made by picking a method group
        /// and invoking it.
        /// </summary>
        public void SwitchButtonState(bool canCraftAnyDish)
        {
            var method = canCraftAnyDish ? (Action)BtnStates_GoPrepare : BtnStates_GetIngredients;
            method.Invoke();
        }

        /// <summary>
        /// Any plain touch or swipe on the swipe area raises SideBarTouchedEvent once per event
        /// received. The pattern variables are used only to match the type.
        /// </summary>
        private void OnSidePanelTouchEvent(WidgetNode touchNode, AbstractTouchEvent touchEvent)
        {
            switch (touchEvent)
            {
                case TouchEvent touch:
                case SwipeEvent swipeEvent:
                    SideBarTouchedEvent?.Invoke();
                    break;
            }
        }

        /// <summary>
        /// Prepares and starts the box pop-up. It resets the box picture, sets the title bar and
        /// box type machines to the same box key, then posts Intro to the pop-up machine and
        /// returns that task. Small, and any value without a case, use the Small visuals. The token
        /// is passed to the post and also applied to the returned task through WithCancellation.
        /// </summary>
        public Task PlayBoxFlyAnimationAsync(CraftingBoxTypes packageType, CancellationToken disposeToken)
        {
            // The reset comes first so the box machines start from NoBox and BoxEmpty before a new
            // type is chosen.
            ResetAnimationStates();

            switch (packageType)
            {
                case CraftingBoxTypes.Large:
                    TitleBar_Large();
                    BoxType_Large();
                    break;
                case CraftingBoxTypes.Chunky:
                    TitleBar_Chunky();
                    BoxType_Chunky();
                    break;
                case CraftingBoxTypes.Jumbo:
                    TitleBar_Jumbo();
                    BoxType_Jumbo();
                    break;
                case CraftingBoxTypes.Supreme:
                    TitleBar_Supreme();
                    BoxType_Supreme();
                    break;
                case CraftingBoxTypes.Ultimate:
                    TitleBar_Ultimate();
                    BoxType_Ultimate();
                    break;
                case CraftingBoxTypes.Luxe:
                    TitleBar_Luxe();
                    BoxType_Luxe();
                    break;
                case CraftingBoxTypes.Deluxe:
                    TitleBar_Deluxe();
                    BoxType_Deluxe();
                    break;
                case CraftingBoxTypes.Special:
                    TitleBar_Special();
                    BoxType_Special();
                    break;
                case CraftingBoxTypes.ThanksGiving:
                    TitleBar_ThanksGiving();
                    BoxType_ThanksGiving();
                    break;
                case CraftingBoxTypes.Christmas:
                    TitleBar_Christmas();
                    BoxType_Christmas();
                    break;
                case CraftingBoxTypes.Black:
                    TitleBar_Black();
                    BoxType_Black();
                    break;
                case CraftingBoxTypes.Sweet:
                    TitleBar_Sweet();
                    BoxType_Sweet();
                    break;
                case CraftingBoxTypes.Elite:
                    TitleBar_Elite();
                    BoxType_Elite();
                    break;
                case CraftingBoxTypes.Memorial:
                    TitleBar_Memorial();
                    BoxType_Memorial();
                    break;
                case CraftingBoxTypes.Crave:
                    TitleBar_Crave();
                    BoxType_Crave();
                    break;
                default:
                    TitleBar_Small();
                    BoxType_Small();
                    break;
            }

            // Only the pop-up Intro is awaited; the title bar and box type events above are sent
            // synchronously beforehand.
            return _popUpBoxStates.PostStateMachineEventAsync(States.Intro, disposeToken).WithCancellation(disposeToken);
        }

        /// <summary>
        /// The returned task tracks posting Show to the transition dish panel, with the token
        /// applied twice as in PlayBoxFlyAnimationAsync. ClearResourceBoxContent returns that
        /// machine to Empty.
        /// </summary>
        public Task PlayDishToResourceAnimationAsync(CancellationToken disposeToken)
        {
            return _transitionDishPanel.PostStateMachineEventAsync(States.Show, disposeToken)
                .WithCancellation(disposeToken);
        }

        /// <summary>
        /// Refills the shared container with dish rows in enumeration order. Unlike
        /// AddResourceControls it never measures overflow or adds a scroll area, so after
        /// ClearContent a dish list sits directly in the panel container however tall it is.
        /// </summary>
        public void AddDishControls(IEnumerable<CraftingSidePanelItemUiControl> itemControls)
        {
            ClearContent();
            foreach (var itemControl in itemControls)
            {
                _contentContainer.AddLayoutElementAsChild(itemControl);
            }
        }

        /// <summary>
        /// Plays every resource row's outro together with the box outro and completes when all have
        /// finished. It also hides ready dishes at once. With no resource rows it returns a
        /// completed task and neither hides ready dishes nor plays the box outro.
        /// </summary>
        public Task PlayResourcesOutroAnimationAsync(CancellationToken disposeToken)
        {
            // Null and an empty result are both treated as having no rows.
            var resourceUiControls = _contentContainer.FindByType<CraftingSidePanelResourceUiControl>();
            if (resourceUiControls != null && resourceUiControls.Any())
            {
                // Hide is sent synchronously before any outro starts. If ready dishes was in Show,
                // this raises DishReadyAnimationCompletedEvent right here.
                ReadyDishesStates_Hide();
                var tasks = resourceUiControls.Select(c => c.PlayOutroAnimationAsync(disposeToken)).ToList();
                tasks.Add(_boxAnimationStates.PostStateMachineEventAsync(States.BoxOutro, disposeToken));
                // The combined task faults if any part faults. Otherwise it is canceled if any
                // part is canceled.
                return Task.WhenAll(tasks);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Switches the side panel machine to its resource layout at once, without an awaited
        /// transition.
        /// </summary>
        public void ShowResourcesStaticContent()
        {
            SidePanelStates_ResourceStatic();
        }

        /// <summary>
        /// Switches the side panel machine to its dish layout at once, without an awaited
        /// transition.
        /// </summary>
        public void ShowDishesStaticContent()
        {
            SidePanelStates_DishesStatic();
        }

        /// <summary>
        /// Returns the side panel machine to Initial, the same state ClearResourceBoxContent ends
        /// in.
        /// </summary>
        public void ShowDefaultStaticContent()
        {
            SidePanelStates_Initial();
        }

        /// <summary>
        /// Starts each dish row's intro together with the background's IntroDish transition. Each
        /// row gets its position in the search result as an index: 0 for the first row found, 1 for
        /// the next, and so on. With no dish rows the background transition is not sent and a
        /// completed task is returned.
        /// </summary>
        public Task PlayDishesIntroAnimationAsync(CancellationToken disposeToken)
        {
            var dishContents = _contentContainer.FindByType<CraftingSidePanelItemUiControl>();
            if (dishContents != null && dishContents.Any())
            {
                var tasks = dishContents.Select((c, i) => c.PlayIntroAnimationAsync(i, disposeToken)).ToList();
                tasks.Add(_sidePanelBackgroundStates.PostStateMachineEventAsync(States.IntroDish, disposeToken));
                return Task.WhenAll(tasks);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Starts every resource row's intro and the box-opening sound, and completes when all are
        /// done. With no resource rows nothing runs, not even the sound.
        /// </summary>
        public Task ShowResourcesAnimatedContentAsync(CancellationToken disposeToken)
        {
            var resourceUiControls = _contentContainer.FindByType<CraftingSidePanelResourceUiControl>();
            if (resourceUiControls != null && resourceUiControls.Any())
            {
                var tasks = resourceUiControls.Select(c => c.PlayIntroAnimationAsync(disposeToken)).ToList();
                tasks.Add(_boxOpensSoundStates.PostStateMachineEventAsync(States.On, disposeToken));
                return Task.WhenAll(tasks);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// With true, posts Show and returns its task. With false, sends Hide synchronously and
        /// returns a completed task; hiding while Show is active raises
        /// DishReadyAnimationCompletedEvent through the Exited hook.
        /// </summary>
        public Task ShowReadyDishesAnimationAsync(bool isVisible, CancellationToken disposeToken)
        {
            if (isVisible)
            {
                return _readyDishesStates.PostStateMachineEventAsync(States.Show, disposeToken);
            }

            ReadyDishesStates_Hide();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Sends the pop-up box and transition panel machines to Empty, then hides ready dishes and
        /// clears content and any scroll area. Last, it puts the side panel back to Initial. Every
        /// step is sent directly, with nothing awaited.
        /// </summary>
        public void ClearResourceBoxContent()
        {
            PopUpBoxStates_Empty();
            TransitionDishPanel_Empty();
            ReadyDishesStates_Hide();
            ClearContent();
            SidePanelStates_Initial();
        }

        /// <summary>
        /// Clears the box type to NoBox and the box animation machine to BoxEmpty.
        /// PlayBoxFlyAnimationAsync calls it first, and callers can also use it directly.
        /// </summary>
        public void ResetAnimationStates()
        {
            BoxType_NoBox();
            BoxAnimationStates_BoxEmpty();
        }

        /// <summary>
        /// Detaches the swipe and go-to-craft click handlers, then ClearContent disposes the
        /// current rows and any scroll wrapper before base.Dispose runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _swipeArea.TouchEvent -= OnSidePanelTouchEvent;
            _goPrepareBtn.Clicked -= OnGoToTrucksBtnClicked;
            _goToTrucksBtn.Clicked -= OnGoToTrucksBtnClicked;
            ClearContent();
            base.Dispose(disposing);
        }

        #region export api Crafting/SidePanel/craftingPanel@.object

        /// <summary>
        /// From here on each method sends one States constant to one machine with SendEvent and
        /// returns nothing. The async methods above use PostStateMachineEventAsync instead wherever
        /// a caller needs to wait for a transition.
        /// </summary>
        public void ReadyDishesCloseStates_Hide()
        {
            _readyDishesCloseStates.StateMachine.SendEvent(States.Hide);
        }
        
        public void ReadyDishesCloseStates_Show()
        {
            _readyDishesCloseStates.StateMachine.SendEvent(States.Show);
        }
        
        /// <summary>
        /// Used by ShowDefaultStaticContent and ClearResourceBoxContent.
        /// </summary>
        public void SidePanelStates_Initial()
        {
            _sidePanelStates.StateMachine.SendEvent(States.Initial);
        }
        
        public void SidePanelStates_ResourceStatic()
        {
            _sidePanelStates.StateMachine.SendEvent(States.ResourceStatic);
        }
        
        public void SidePanelStates_DishesStatic()
        {
            _sidePanelStates.StateMachine.SendEvent(States.DishesStatic);
        }
        
        public void SidePanelBackgroundStates_Empty()
        {
            _sidePanelBackgroundStates.StateMachine.SendEvent(States.Empty);
        }
        
        public void SidePanelBackgroundStates_Intro()
        {
            _sidePanelBackgroundStates.StateMachine.SendEvent(States.Intro);
        }
        
        public void SidePanelBackgroundStates_Outro()
        {
            _sidePanelBackgroundStates.StateMachine.SendEvent(States.Outro);
        }
        
        public void SidePanelBackgroundStates_Static()
        {
            _sidePanelBackgroundStates.StateMachine.SendEvent(States.Static);
        }
        
        public void SidePanelBackgroundStates_IntroDish()
        {
            _sidePanelBackgroundStates.StateMachine.SendEvent(States.IntroDish);
        }
        
        public void SidePanelBackgroundStates_StaticDish()
        {
            _sidePanelBackgroundStates.StateMachine.SendEvent(States.StaticDish);
        }
        
        public void SidePanelBackgroundStates_OutroDish()
        {
            _sidePanelBackgroundStates.StateMachine.SendEvent(States.OutroDish);
        }
        
        public void BtnAnimationStates_BtnEmpty()
        {
            _btnAnimationStates.StateMachine.SendEvent(States.BtnEmpty);
        }
        
        public void BtnAnimationStates_BtnIntro()
        {
            _btnAnimationStates.StateMachine.SendEvent(States.BtnIntro);
        }
        
        public void BtnAnimationStates_BtnOutro()
        {
            _btnAnimationStates.StateMachine.SendEvent(States.BtnOutro);
        }
        
        public void BtnAnimationStates_BtnStatic()
        {
            _btnAnimationStates.StateMachine.SendEvent(States.BtnStatic);
        }
        
        /// <summary>
        /// Sends Up to the button's own state machine rather than to one of the panel's state
        /// nodes.
        /// </summary>
        public void GoToTrucksBtn_Up()
        {
            _goToTrucksBtn.StateMachine.SendEvent(States.Up);
        }
        
        public void BoxAnimationStates_BoxEmpty()
        {
            // Also sent by ResetAnimationStates; BoxOutro is posted as a task by
            // PlayResourcesOutroAnimationAsync.
            _boxAnimationStates.StateMachine.SendEvent(States.BoxEmpty);
        }
        
        public void BoxAnimationStates_BoxIntro()
        {
            _boxAnimationStates.StateMachine.SendEvent(States.BoxIntro);
        }
        
        public void BoxAnimationStates_BoxOutro()
        {
            _boxAnimationStates.StateMachine.SendEvent(States.BoxOutro);
        }
        
        public void BoxAnimationStates_BoxStatic()
        {
            _boxAnimationStates.StateMachine.SendEvent(States.BoxStatic);
        }
        
        public void OpenedBoxStates_Empty()
        {
            _openedBoxStates.StateMachine.SendEvent(States.Empty);
        }
        
        /// <summary>
        /// The fallback visual in SetResourceData for Small, Large, Memorial and any unlisted box
        /// type.
        /// </summary>
        public void OpenedBoxStates_Box1()
        {
            _openedBoxStates.StateMachine.SendEvent(States.Box1);
        }
        
        public void OpenedBoxStates_Box2()
        {
            _openedBoxStates.StateMachine.SendEvent(States.Box2);
        }
        
        public void OpenedBoxStates_Box3()
        {
            _openedBoxStates.StateMachine.SendEvent(States.Box3);
        }
        
        public void OpenedBoxStates_Box4()
        {
            _openedBoxStates.StateMachine.SendEvent(States.Box4);
        }
        
        public void OpenedBoxStates_Box5()
        {
            _openedBoxStates.StateMachine.SendEvent(States.Box5);
        }
        
        public void OpenedBoxStates_Box6()
        {
            _openedBoxStates.StateMachine.SendEvent(States.Box6);
        }
        
        public void OpenedBoxStates_Box7()
        {
            _openedBoxStates.StateMachine.SendEvent(States.Box7);
        }
        
        public void OpenedBoxStates_Box8()
        {
            _openedBoxStates.StateMachine.SendEvent(States.Box8);
        }
        
        public void OpenedBoxStates_Box9()
        {
            _openedBoxStates.StateMachine.SendEvent(States.Box9);
        }
        
        public void OpenedBoxStates_Box10()
        {
            _openedBoxStates.StateMachine.SendEvent(States.Box10);
        }
        
        public void OpenedBoxStates_Box11()
        {
            _openedBoxStates.StateMachine.SendEvent(States.Box11);
        }
        
        public void OpenedBoxStates_Box12()
        {
            _openedBoxStates.StateMachine.SendEvent(States.Box12);
        }
        
        public void DishBtnStates_DishBtnEmpty()
        {
            _dishBtnStates.StateMachine.SendEvent(States.DishBtnEmpty);
        }
        
        public void DishBtnStates_DishBtnIntro()
        {
            _dishBtnStates.StateMachine.SendEvent(States.DishBtnIntro);
        }
        
        public void DishBtnStates_DishBtnOutro()
        {
            _dishBtnStates.StateMachine.SendEvent(States.DishBtnOutro);
        }
        
        public void DishBtnStates_DishBtnStatic()
        {
            _dishBtnStates.StateMachine.SendEvent(States.DishBtnStatic);
        }
        
        public void BtnStates_GoPrepare()
        {
            // SwitchButtonState chooses between this and BtnStates_GetIngredients.
            _btnStates.StateMachine.SendEvent(States.GoPrepare);
        }
        
        public void BtnStates_GetIngredients()
        {
            _btnStates.StateMachine.SendEvent(States.GetIngredients);
        }
        
        public void GoPrepareBtn_Up()
        {
            _goPrepareBtn.StateMachine.SendEvent(States.Up);
        }
        
        public void GetIngredientsBtn_Up()
        {
            _getIngredientsBtn.StateMachine.SendEvent(States.Up);
        }
        
        public void TopBackgroundStates_Empty()
        {
            _topBackgroundStates.StateMachine.SendEvent(States.Empty);
        }
        
        public void TopBackgroundStates_Intro()
        {
            _topBackgroundStates.StateMachine.SendEvent(States.Intro);
        }
        
        public void TopBackgroundStates_Outro()
        {
            _topBackgroundStates.StateMachine.SendEvent(States.Outro);
        }
        
        public void TopBackgroundStates_Static()
        {
            _topBackgroundStates.StateMachine.SendEvent(States.Static);
        }
        
        public void PanelContainerStates_Empty()
        {
            _panelContainerStates.StateMachine.SendEvent(States.Empty);
        }
        
        public void PanelContainerStates_Intro()
        {
            _panelContainerStates.StateMachine.SendEvent(States.Intro);
        }
        
        public void PanelContainerStates_Outro()
        {
            _panelContainerStates.StateMachine.SendEvent(States.Outro);
        }
        
        public void PanelContainerStates_Static()
        {
            _panelContainerStates.StateMachine.SendEvent(States.Static);
        }
        
        /// <summary>
        /// ClearResourceBoxContent uses this to undo the Show posted by
        /// PlayDishToResourceAnimationAsync.
        /// </summary>
        public void TransitionDishPanel_Empty()
        {
            _transitionDishPanel.StateMachine.SendEvent(States.Empty);
        }
        
        public void TransitionDishPanel_Show()
        {
            _transitionDishPanel.StateMachine.SendEvent(States.Show);
        }
        
        /// <summary>
        /// ClearResourceBoxContent uses this to undo the Intro posted by PlayBoxFlyAnimationAsync.
        /// </summary>
        public void PopUpBoxStates_Empty()
        {
            _popUpBoxStates.StateMachine.SendEvent(States.Empty);
        }
        
        public void PopUpBoxStates_Intro()
        {
            _popUpBoxStates.StateMachine.SendEvent(States.Intro);
        }
        
        public void PopUpStates_Empty()
        {
            _popUpStates.StateMachine.SendEvent(States.Empty);
        }
        
        public void PopUpStates_Intro()
        {
            _popUpStates.StateMachine.SendEvent(States.Intro);
        }
        
        public void BoxStates_Empty()
        {
            _boxStates.StateMachine.SendEvent(States.Empty);
        }
        
        public void BoxStates_Intro()
        {
            _boxStates.StateMachine.SendEvent(States.Intro);
        }
        
        /// <summary>
        /// The fallback box type in PlayBoxFlyAnimationAsync for Small and any unlisted value.
        /// </summary>
        public void BoxType_Small()
        {
            _boxType.StateMachine.SendEvent(States.Small);
        }
        
        public void BoxType_Large()
        {
            _boxType.StateMachine.SendEvent(States.Large);
        }
        
        public void BoxType_Chunky()
        {
            _boxType.StateMachine.SendEvent(States.Chunky);
        }
        
        public void BoxType_Jumbo()
        {
            _boxType.StateMachine.SendEvent(States.Jumbo);
        }
        
        public void BoxType_Supreme()
        {
            _boxType.StateMachine.SendEvent(States.Supreme);
        }
        
        public void BoxType_Ultimate()
        {
            _boxType.StateMachine.SendEvent(States.Ultimate);
        }
        
        public void BoxType_Luxe()
        {
            _boxType.StateMachine.SendEvent(States.Luxe);
        }
        
        public void BoxType_Deluxe()
        {
            _boxType.StateMachine.SendEvent(States.Deluxe);
        }
        
        public void BoxType_Special()
        {
            _boxType.StateMachine.SendEvent(States.Special);
        }
        
        public void BoxType_ThanksGiving()
        {
            _boxType.StateMachine.SendEvent(States.ThanksGiving);
        }
        
        public void BoxType_Christmas()
        {
            _boxType.StateMachine.SendEvent(States.Christmas);
        }
        
        public void BoxType_Black()
        {
            _boxType.StateMachine.SendEvent(States.Black);
        }
        
        public void BoxType_Sweet()
        {
            _boxType.StateMachine.SendEvent(States.Sweet);
        }
        
        public void BoxType_Elite()
        {
            _boxType.StateMachine.SendEvent(States.Elite);
        }
        
        public void BoxType_Memorial()
        {
            _boxType.StateMachine.SendEvent(States.Memorial);
        }
        
        public void BoxType_Crave()
        {
            _boxType.StateMachine.SendEvent(States.Crave);
        }
        
        /// <summary>
        /// Sent by ResetAnimationStates before each fly animation chooses a new type.
        /// </summary>
        public void BoxType_NoBox()
        {
            _boxType.StateMachine.SendEvent(States.NoBox);
        }
        
        public void TitleStates_Empty()
        {
            _titleStates.StateMachine.SendEvent(States.Empty);
        }
        
        public void TitleStates_Intro()
        {
            _titleStates.StateMachine.SendEvent(States.Intro);
        }
        
        /// <summary>
        /// Paired with BoxType_Small as the fallback in PlayBoxFlyAnimationAsync; the title bar and
        /// box type always receive the same key there.
        /// </summary>
        public void TitleBar_Small()
        {
            _title_bar.StateMachine.SendEvent(States.Small);
        }
        
        public void TitleBar_Large()
        {
            _title_bar.StateMachine.SendEvent(States.Large);
        }
        
        public void TitleBar_Chunky()
        {
            _title_bar.StateMachine.SendEvent(States.Chunky);
        }
        
        public void TitleBar_Jumbo()
        {
            _title_bar.StateMachine.SendEvent(States.Jumbo);
        }
        
        public void TitleBar_Supreme()
        {
            _title_bar.StateMachine.SendEvent(States.Supreme);
        }
        
        public void TitleBar_Ultimate()
        {
            _title_bar.StateMachine.SendEvent(States.Ultimate);
        }
        
        public void TitleBar_Luxe()
        {
            _title_bar.StateMachine.SendEvent(States.Luxe);
        }
        
        public void TitleBar_Deluxe()
        {
            _title_bar.StateMachine.SendEvent(States.Deluxe);
        }
        
        public void TitleBar_Special()
        {
            _title_bar.StateMachine.SendEvent(States.Special);
        }
        
        public void TitleBar_ThanksGiving()
        {
            _title_bar.StateMachine.SendEvent(States.ThanksGiving);
        }
        
        public void TitleBar_Christmas()
        {
            _title_bar.StateMachine.SendEvent(States.Christmas);
        }
        
        public void TitleBar_Black()
        {
            _title_bar.StateMachine.SendEvent(States.Black);
        }
        
        public void TitleBar_Sweet()
        {
            _title_bar.StateMachine.SendEvent(States.Sweet);
        }
        
        public void TitleBar_Elite()
        {
            _title_bar.StateMachine.SendEvent(States.Elite);
        }
        
        public void TitleBar_Memorial()
        {
            _title_bar.StateMachine.SendEvent(States.Memorial);
        }
        
        public void TitleBar_Crave()
        {
            _title_bar.StateMachine.SendEvent(States.Crave);
        }
        
        public void FromStates_Empty()
        {
            _fromStates.StateMachine.SendEvent(States.Empty);
        }
        
        public void FromStates_Intro()
        {
            _fromStates.StateMachine.SendEvent(States.Intro);
        }
        
        /// <summary>
        /// If the machine is in Show, leaving it raises DishReadyAnimationCompletedEvent through
        /// the hook set in OnInitialize.
        /// </summary>
        public void ReadyDishesStates_Hide()
        {
            _readyDishesStates.StateMachine.SendEvent(States.Hide);
        }
        
        /// <summary>
        /// Synchronous counterpart of ShowReadyDishesAnimationAsync(true); nothing waits for the
        /// transition here.
        /// </summary>
        public void ReadyDishesStates_Show()
        {
            _readyDishesStates.StateMachine.SendEvent(States.Show);
        }
        
        public void ArrowStates_Arrow1()
        {
            _arrowStates.StateMachine.SendEvent(States.Arrow1);
        }
        
        public void ArrowStates_Arrow2()
        {
            _arrowStates.StateMachine.SendEvent(States.Arrow2);
        }
        
        public void BoxOpensSoundStates_Empty()
        {
            _boxOpensSoundStates.StateMachine.SendEvent(States.Empty);
        }
        
        public void BoxOpensSoundStates_On()
        {
            // ShowResourcesAnimatedContentAsync posts the same event as a task alongside the
            // resource intros.
            _boxOpensSoundStates.StateMachine.SendEvent(States.On);
        }
        
        public void ScrollSoundStates_Empty()
        {
            // The scroll touch handler sends this just before ScrollSoundStates_On so the sound
            // state is re-entered on every swipe.
            _scrollSoundStates.StateMachine.SendEvent(States.Empty);
        }
        
        public void ScrollSoundStates_On()
        {
            _scrollSoundStates.StateMachine.SendEvent(States.On);
        }

        #endregion api Crafting/SidePanel/craftingPanel@.object
        /// <summary>
        /// Binds the node fields by id. Each search starts from a node found on an earlier line:
        /// the outer machines come from the scene object and their children come from them. The
        /// lines therefore follow the scene tree, and a parent must be assigned before it is
        /// searched. base.InitializeComponents runs last, after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            #region export init Crafting/SidePanel/craftingPanel@.object

            _readyDishesCloseStates = _sceneObject.FindById<ControlNode>("readyDishesCloseStates");
            _sidePanelStates = _sceneObject.FindById<ControlNode>("sidePanelStates");
            _popUpBoxStates = _sceneObject.FindById<ControlNode>("popUpBoxStates");
            _readyDishesStates = _sceneObject.FindById<ControlNode>("readyDishesStates");
            _boxOpensSoundStates = _sceneObject.FindById<ControlNode>("boxOpensSoundStates");
            _scrollSoundStates = _sceneObject.FindById<ControlNode>("scrollSoundStates");
            // From here lookups start at the side panel machine, so these ids must lie inside that
            // node in the scene resource.
            _sidePanelBackgroundStates = _sidePanelStates.FindById<ControlNode>("sidePanelBackgroundStates");
            _btnAnimationStates = _sidePanelStates.FindById<ControlNode>("btnAnimationStates");
            _boxAnimationStates = _sidePanelStates.FindById<ControlNode>("boxAnimationStates");
            _dishBtnStates = _sidePanelStates.FindById<ControlNode>("dishBtnStates");
            _topBackgroundStates = _sidePanelStates.FindById<ControlNode>("topBackgroundStates");
            _panelContainerStates = _sidePanelStates.FindById<ControlNode>("panelContainerStates");
            _swipeArea = _sidePanelStates.FindById<WidgetNode>("swipeArea");
            _transitionDishPanel = _sidePanelStates.FindById<ControlNode>("transitionDishPanel");
            // Pop-up parts are searched under the pop-up box machine, and the ready-dishes number
            // and arrows under the ready-dishes machine.
            _popUpStates = _popUpBoxStates.FindById<ControlNode>("popUpStates");
            _boxStates = _popUpBoxStates.FindById<ControlNode>("boxStates");
            _titleStates = _popUpBoxStates.FindById<ControlNode>("titleStates");
            _fromStates = _popUpBoxStates.FindById<ControlNode>("fromStates");
            _readyDishesNumber = _readyDishesStates.FindById<BitmapTextNode>("readyDishesNumber");
            _arrowStates = _readyDishesStates.FindById<ControlNode>("arrowStates");
            _dishes = _sidePanelBackgroundStates.FindById<RenderStatesNode>("dishes");
            _goToTrucksBtn = _btnAnimationStates.FindById<ButtonNode>("goToTrucksBtn");
            _openedBoxStates = _boxAnimationStates.FindById<ControlNode>("openedBoxStates");
            _btnStates = _dishBtnStates.FindById<ControlNode>("btnStates");
            _panelContainer = _panelContainerStates.FindById<RenderStatesNode>("panelContainer");
            _boxType = _boxStates.FindById<ControlNode>("boxType");
            _animationResourceCountTxt = _boxStates.FindById<BitmapTextNode>("animationResourceCountTxt");
            _title_bar = _titleStates.FindById<ControlNode>("title_bar");
            _fromTxt = _fromStates.FindById<MultilineBitmapTextNode>("fromTxt");
            _staticResourceCountTxt = _openedBoxStates.FindById<BitmapTextNode>("staticResourceCountTxt");
            _goPrepareBtn = _btnStates.FindById<ButtonNode>("goPrepareBtn");
            _getIngredientsBtn = _btnStates.FindById<ButtonNode>("getIngredientsBtn");
            // This container is the node moved in and out of the scroll area; it is found once
            // here and reused on every refill.
            _contentContainer = _panelContainer.FindById<LinearLayoutGroupNode>("contentContainer");

            #endregion init Crafting/SidePanel/craftingPanel@.object

            base.InitializeComponents();
        }
    }
}
