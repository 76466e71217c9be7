/*
 * A do-nothing banner bound to the default lobby MCA scene. RootObject returns the control itself,
 * and every other part getter returns null. Each swipe, placement and title method returns at
 * once, and the Task methods hand back an already completed task. Callers of the shared banner
 * contract therefore have to null-check parts before using them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Slots.Common.API.Model.LobbyService.InApp;
using Monosyne.Fsm;
using Monosyne.Input;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.Panels.Mca
{
    [SceneResource("Panels/MCA/defaultLobbyMca.object")]
    public class DefaultLobbyMcaUiControl : UiControl, IMcaUiControl
    {
        public ContainerNode RootObject => this;
        /// <summary>
        /// No part is looked up from the scene, so this getter and the ones below return null.
        /// </summary>
        public ContainerNode PlaceItem => null;

        public BitmapTextNode Coins => null;

        public BitmapTextNode Price => null;

        public MultilineBitmapTextNode TrsPoints => null;

        public AbstractState RightState => null;

        public AbstractState LeftState => null;
        
        public ContainerNode RightPlaceItem => null;
        
        public ContainerNode LeftPlaceItem => null;
        public event Action<SwipeDirection> OnSwiped;
        public event Action OnClicked;

        public DefaultLobbyMcaUiControl(AbstractNode node) : base(node)
        {
        }
        
        public void HideTitle()
        {
            
        }
        /// <summary>
        /// Completes immediately whatever the index, so awaiting callers carry on with no visual
        /// change.
        /// </summary>
        public Task SwipeControlElementsToCurrent(int currentItemIndex)
        {
            return Task.CompletedTask;
        }

        public void PlaceItemCenterState()
        {
        }

        public void PlaceItemRightState() { }
        public void PlaceItemLeftState() { }

        public Task PostInitialize(List<UserMessage> items, IUiControlFactory controlFactory)
        {
            return Task.CompletedTask;
        }
        
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
        }
    }
}
