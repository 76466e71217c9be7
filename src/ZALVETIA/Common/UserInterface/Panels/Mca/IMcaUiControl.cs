using System;
using System.Threading.Tasks;
using Slots.Common.API.Model.LobbyService.InApp;
using Monosyne.Fsm;
using Monosyne.Input;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System.Collections.Generic;

namespace ZALVETIA.Common.UserInterface.Panels.Mca
{
    /// <summary>
    /// Lobby banner contract. Any getter may return null on implementations that lack the part, so
    /// callers have to check. The offers carousel control. PostInitialize must run with the items before any
    /// swipe is applied.
    /// </summary>
    public interface IMcaUiControl : IDisposable
    {
        event Action<SwipeDirection> OnSwiped;
        event Action OnClicked;
        ContainerNode RootObject { get; }
        ContainerNode PlaceItem { get; }
        BitmapTextNode Coins { get; }
        BitmapTextNode Price { get; }
        MultilineBitmapTextNode TrsPoints { get; }
        /// <summary>
        /// The right and left states pair with RightPlaceItem and LeftPlaceItem for the neighbours
        /// of the centred item.
        /// </summary>
        AbstractState RightState { get; }
        AbstractState LeftState { get; }
        ContainerNode RightPlaceItem { get; }
        ContainerNode LeftPlaceItem { get; }
        
        void HideTitle();
        /// <summary>
        /// The index is zero-based and matches the order of the list passed to PostInitialize.
        /// Takes the index of the item to bring to the centre, and completes when the swipe does.
        /// </summary>
        Task SwipeControlElementsToCurrent(int currentItemIndex);
        void PlaceItemCenterState();
        void PlaceItemRightState();
        void PlaceItemLeftState();
        /// <summary>
        /// Called after the control is initialized, with the messages to show. One indicator is
        /// made per message when there are two or more.
        /// </summary>
        Task PostInitialize(List<UserMessage> items, IUiControlFactory controlFactory);
    }
}
