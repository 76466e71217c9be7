/*
 * Runs the collectibles side panel: a chest display, a scrollable list of item controls, star and
 * item counters, and two buttons that raise OpenAlbumEvent and OpenChestEvent.
 * InitializeComponents resolves the nodes by id. OnInitialize then moves the content container
 * into a new scroll area and subscribes the button handlers, and Dispose undoes both.
 * ClearPanelInfo disposes the list items and opened-chest images and returns the state machines to
 * "off" or "init". ShowPanelInfo and ShowItemsAmountIndication switch those state machines back
 * on. The async methods await a state-machine transition under a cancellation token before sending
 * the follow-up event.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.SidePanel
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using ZALVETIA.Common.UI.Model.Collectibles.Models.Cards;
    using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.Helpers;
    using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter.Chest;
    using Monosyne;
    using Monosyne.Components;
    using Monosyne.Ext;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Layout;
    using Monosyne.Scene.V3.Widgets;
    using Slots.Common.API.Model.Collectibles;
    using Slots.Common.Models;
    using Slots.Common.Scene.Resources;
    using Slots.Common.Screen;

    [SceneResource("CollectiblesCommon/SidePanel/collectiblesPanel@.object", SceneAspect.Widescreen)]
    public class CollectiblesSidePanelUiControl : UiControl
    {
        /// <summary>
        /// Created in OnInitialize and wrapped around _contentContainer so the item list can
        /// scroll. It is removed and disposed in Dispose.
        /// </summary>
        private ScrollAreaNode _scrollArea;
        private const string BoardSourceName = "RUSH";
        
        /// <summary>
        /// Raised with no arguments when the go-to-album button is clicked. Nothing happens if no
        /// handler is attached.
        /// </summary>
        public event Action OpenAlbumEvent;
        public event Action OpenChestEvent;

        #region Fields
        protected ButtonNode _openBtn;
        protected ControlNode _bgHolder;
        protected ControlNode _buttonStates;
        protected ControlNode _collectiblesChestStates;
        protected ControlNode _indicationStates;
        protected ControlNode _compensation;
        protected ButtonNode _goToAlbumBtn;
        protected ContainerNode _openChestHolder;
        protected ControlNode _chestGlowStates;
        protected ContainerNode _flyingChestHolder;
        protected ControlNode _itemsCounter;
        protected ControlNode _particlesState;
        protected RenderStatesNode _v;
        protected RenderStatesNode _chestIndicatorStates;
        protected ControlNode _starStates;
        protected ControlNode _itemStates;
        protected ControlNode _panelContainer;
        protected BitmapTextNode _resourceCountTxt;
        protected BitmapTextNode _chestName;
        protected ContainerNode _chestSourceText;
        protected BitmapTextNode _starsAmount;
        protected BitmapTextNode _itemsAmount;
        protected LinearLayoutGroupNode _contentContainer;
        protected BitmapTextNode _txt;
        #endregion

        #region Properties

        /// <summary>
        /// Star balance text node, exposed so callers can write the balance into it.
        /// </summary>
        public BitmapTextNode StarBalanceHolder => _starsAmount;
        #endregion

        #region Constructors
        public CollectiblesSidePanelUiControl(ContainerNode rootNode) : base(rootNode)
        {
        }
        #endregion

        #region Protected methods

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Starts with an empty size. The real content size is set in AddItemControls once
            // items exist.
            _scrollArea = new ScrollAreaNode(Game, Size.Empty);
            var parent = (ContainerNode)_contentContainer.Parent;
            // Removes every child of the parent, not only the content container. The container is
            // then placed inside the scroll area, and the scroll area takes the container's old
            // place.
            parent.RemoveAllChildren();
            _scrollArea.AddContent(_contentContainer);
            parent.AddChild(_scrollArea);
            // Both subscriptions are removed again in Dispose.
            _goToAlbumBtn.Clicked += GoToAlbumButtonClicked;
            _openBtn.Clicked += OpenChestButtonClicked;
        }
        #endregion
        
        
        #region Methods
        /// <summary>
        /// Appends without clearing, so calling this repeatedly stacks backgrounds.
        /// </summary>
        public void SetupPanelBackground(WebImageNode image)
        {
            _bgHolder.AddChild(image);
        }

        /// <summary>
        /// Only the count is shown. For example, seven entries display "7".
        /// </summary>
        public void SetChestInfo(IList<ICollectedCardInfo> collectedCardsInfo)
        {
            _resourceCountTxt.TextLineRenderer.Text = collectedCardsInfo.Count.ToString();
        }

        /// <summary>
        /// Each control is added to the layout group and started: the resource state goes to
        /// "anim", then the star animation for the control's stored rarity plays. The scroll range
        /// is computed once, after all the controls are added.
        /// </summary>
        public void AddItemControls(List<CollectiblesSidePanelItemUiControl> itemControls)
        {
            foreach (var control in itemControls)
            {
                _contentContainer.AddLayoutElementAsChild(control);
                control.ResourceItemStates_Anim();
                control.StartRarityAnimation();
            }
            
            // The layout group's minimum height is the height its children need. Comparing it with
            // the container's current height gives how far the content overflows.
            _contentContainer.AbstractLayoutGroup.GetElementInfo(out var info);
            // Example: a minimum of 900 against a visible height of 600 gives 300 to scroll; a
            // minimum of 500 gives 0, so there is no scrolling.
            var scrollAreaHeight = info.Height.MinimumSize > _contentContainer.BoundingRect.Height ?
                info.Height.MinimumSize - _contentContainer.BoundingRect.Height : 0;
            // Width 0 allows vertical scrolling only. The height is the overflow amount, not the
            // full content height.
            _scrollArea.ContentSize = new Size (0, scrollAreaHeight);
            // Touches are accepted over the container's whole current bounds.
            _scrollArea.TouchableArea = new Rectangle(_contentContainer.BoundingRect.Size());
            // Moves the scroll position to the full overflow amount. With no overflow it stays at
            // 0.
            _scrollArea.ScrollTo(new Vector2D (0, scrollAreaHeight));
        }
        /// <summary>
        /// Steps in order: replace the flying chest, write the uppercased title, write the source
        /// text, send "anim" to the chest state machine, and add the opened chest with its glow on.
        /// It then awaits a posted "anim" event and finally sends "static". If the await faults or
        /// is cancelled, the exception propagates and "static" is never sent.
        /// </summary>
        public async Task SetupChestAnimation
        (
            WebImageNode flyingChestIcon,
            string chestName,
            CollectiblesTriggerType triggerType,
            WebImageNode openedChestIcon,
            CancellationToken token
        )
        {
            SetupFlyingChest(flyingChestIcon);
            SetChestTitle(chestName);
            SetChestSource(triggerType);
            CollectiblesChestStates_Anim();
            SetupOpenedChest(openedChestIcon);
            await _collectiblesChestStates.PostStateMachineEventAsync(CollectiblesSidePanelUiControl.States.Anim, token);
            CollectiblesChestStates_Static();
        }

        /// <summary>
        /// Adds without clearing. The images added here are disposed in ClearPanelInfo.
        /// </summary>
        public void SetupOpenedChest(WebImageNode image)
        {
            _openChestHolder.AddChild(image);
            ChestGlowStates_On();
        }

        /// <summary>
        /// Disposes the list items and opened-chest images. The flying chest and the background are
        /// left in place; the flying chest is replaced in SetupFlyingChest. The state machines are
        /// set to "off" or "init" so that ShowPanelInfo can switch them on again.
        /// </summary>
        public void ClearPanelInfo()
        {
            _contentContainer.RemoveAllChildren(ComponentRemoveMode.Dispose);
            _openChestHolder.RemoveAllChildren(ComponentRemoveMode.Dispose);
            ButtonStates_Off();
            ChestGlowStates_Off();
            ItemsCounter_Off();
            StarStates_Init();
            ItemStates_Init();
        }

        /// <summary>
        /// Shows the buttons and the star indication with its counter. The item counter indication
        /// is shown separately by ShowItemsAmountIndication.
        /// </summary>
        public void ShowPanelInfo()
        {
            ButtonStates_On();
            IndicationStates_StarConverter();
            StarStates_On();
            ItemsCounter_On();
        }

        /// <summary>
        /// Awaits the "off" transition of the star indication, then resets it to "init". On
        /// cancellation or fault the reset is skipped.
        /// </summary>
        public async Task HideStarsBalance(CancellationToken token)
        {
            await _starStates.PostStateMachineEventAsync(CollectiblesSidePanelUiControl.States.Off, token);
            StarStates_Init();
        }

        /// <summary>
        /// Switches the indication to the item counter and writes the text. For example, 3 and 10
        /// display "3/10".
        /// </summary>
        public void ShowItemsAmountIndication(int collectedCardsAmount, int totalCardsAmount)
        {
            IndicationStates_ItemsCounter();
            ItemStates_On();
            _itemsAmount.TextLineRenderer.Text = $"{collectedCardsAmount}/{totalCardsAmount}";
        }

        /// <summary>
        /// Sets Hidden to the opposite of the value passed in, so passing true shows the button.
        /// </summary>
        public void ChangeChestButtonVisibility(bool visible)
        {
            _openBtn.Hidden = !visible;
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Disposes the previous flying chest before adding the new one, so the holder keeps only
        /// one image.
        /// </summary>
        private void SetupFlyingChest(WebImageNode image)
        {
            _flyingChestHolder.RemoveAllChildren(ComponentRemoveMode.Dispose);
            _flyingChestHolder.AddChild(image);
        }

        private void SetChestTitle(string chestName)
        {
            // ToUpper uses the current culture. A null name throws a NullReferenceException.
            _chestName.TextRenderer.Text = chestName.ToUpper();
        }

        private void SetChestSource(CollectiblesTriggerType triggerType)
        {
            // The displayed text comes from the helper's mapping for the given trigger type.
            _txt.TextRenderer.Text = CollectiblesChestSourceIndicationHelper.GetTriggerTypeName(triggerType);
        }
        #endregion

        #region Callbacks

        private void GoToAlbumButtonClicked()
        {
            OpenAlbumEvent?.Invoke();
        }

        private void OpenChestButtonClicked()
        {
            OpenChestEvent?.Invoke();
        }

        /// <summary>
        /// Unsubscribes the handlers, then removes and disposes the scroll area together with the
        /// content it holds, before the base disposal. The cast requires the scroll area to still
        /// have a ContainerNode parent.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            _goToAlbumBtn.Clicked -= GoToAlbumButtonClicked;
            _openBtn.Clicked -= OpenChestButtonClicked;
            ((ContainerNode)_scrollArea.Parent).RemoveChild(_scrollArea, ComponentRemoveMode.Dispose);
            base.Dispose(disposing);
        }
        #endregion

        #region Nested types
        /// <summary>
        /// Event names sent unchanged to this panel's state machines. Several of them are shared
        /// across different nodes.
        /// </summary>
        public static class States
        {
            public const String Up = "up";
            public const String On = "on";
            public const String Off = "off";
            public const String Disable = "disable";
            public const String Static = "static";
            public const String Anim = "anim";
            public const String StarConverter = "starConverter";
            public const String ItemsCounter = "itemsCounter";
            public const String Init = "init";
        }
        #endregion
        
        public void OpenBtn_Up()
        {
            _openBtn.StateMachine.SendEvent (States.Up);
        }

        public void ButtonStates_On()
        {
            _buttonStates.StateMachine.SendEvent (States.On);
        }

        public void ButtonStates_Off()
        {
            _buttonStates.StateMachine.SendEvent (States.Off);
        }

        public void GoToAlbumBtn_Up()
        {
            _goToAlbumBtn.StateMachine.SendEvent (States.Up);
        }

        public void GoToAlbumBtn_Disable()
        {
            _goToAlbumBtn.StateMachine.SendEvent (States.Disable);
        }

        public void CollectiblesChestStates_Static()
        {
            _collectiblesChestStates.StateMachine.SendEvent (States.Static);
        }

        public void CollectiblesChestStates_Anim()
        {
            _collectiblesChestStates.StateMachine.SendEvent (States.Anim);
        }

        public void ChestGlowStates_On()
        {
            _chestGlowStates.StateMachine.SendEvent (States.On);
        }

        public void ChestGlowStates_Off()
        {
            _chestGlowStates.StateMachine.SendEvent (States.Off);
        }

        public void ItemsCounter_On()
        {
            _itemsCounter.StateMachine.SendEvent (States.On);
        }

        public void ItemsCounter_Off()
        {
            _itemsCounter.StateMachine.SendEvent (States.Off);
        }

        public void IndicationStates_StarConverter()
        {
            _indicationStates.StateMachine.SendEvent (States.StarConverter);
        }

        public void IndicationStates_ItemsCounter()
        {
            _indicationStates.StateMachine.SendEvent (States.ItemsCounter);
        }

        public void StarStates_Init()
        {
            _starStates.StateMachine.SendEvent (States.Init);
        }

        public void StarStates_On()
        {
            _starStates.StateMachine.SendEvent (States.On);
        }

        public void StarStates_Off()
        {
            _starStates.StateMachine.SendEvent (States.Off);
        }

        public void ItemStates_Init()
        {
            _itemStates.StateMachine.SendEvent (States.Init);
        }

        public void ItemStates_On()
        {
            _itemStates.StateMachine.SendEvent (States.On);
        }

        public void ItemStates_Off()
        {
            _itemStates.StateMachine.SendEvent (States.Off);
        }
        
        /// <summary>
        /// The lookups follow the node hierarchy: buttons and chest parts are searched under their
        /// state nodes, chestName under _v, and txt under chestSourceText. Each parent must
        /// therefore be resolved first, and the base call runs last.
        /// </summary>
        protected override void InitializeComponents()
        {
            _openBtn = _sceneObject.FindById<ButtonNode>("openBtn");
            _bgHolder = _sceneObject.FindById<ControlNode>("bgHolder");
            _buttonStates = _sceneObject.FindById<ControlNode>("buttonStates");
            _collectiblesChestStates = _sceneObject.FindById<ControlNode>("collectiblesChestStates");
            _indicationStates = _sceneObject.FindById<ControlNode>("indicationStates");
            _compensation = _sceneObject.FindById<ControlNode>("compensation");
            _goToAlbumBtn = _buttonStates.FindById<ButtonNode>("goToAlbumBtn");
            _openChestHolder = _collectiblesChestStates.FindById<ContainerNode>("openChestHolder");
            _chestGlowStates = _collectiblesChestStates.FindById<ControlNode>("chestGlowStates");
            _flyingChestHolder = _collectiblesChestStates.FindById<ContainerNode>("flyingChestHolder");
            _itemsCounter = _collectiblesChestStates.FindById<ControlNode>("itemsCounter");
            _particlesState = _collectiblesChestStates.FindById<ControlNode>("particlesState");
            _v = _collectiblesChestStates.FindById<RenderStatesNode>("v");
            _chestIndicatorStates = _collectiblesChestStates.FindById<RenderStatesNode>("chestIndicatorStates");
            _starStates = _indicationStates.FindById<ControlNode>("starStates");
            _itemStates = _indicationStates.FindById<ControlNode>("itemStates");
            _panelContainer = _compensation.FindById<ControlNode>("panelContainer");
            _resourceCountTxt = _itemsCounter.FindById<BitmapTextNode>("resourceCountTxt");
            _chestName = _v.FindById<BitmapTextNode>("chestName");
            _chestSourceText = _chestIndicatorStates.FindById<ContainerNode>("chestSourceText");
            _starsAmount = _starStates.FindById<BitmapTextNode>("starsAmount");
            _itemsAmount = _itemStates.FindById<BitmapTextNode>("itemsAmount");
            _contentContainer = _panelContainer.FindById<LinearLayoutGroupNode>("contentContainer");
            _txt = _chestSourceText.FindById<BitmapTextNode>("txt");


            base.InitializeComponents ( );
        }
        }
}
