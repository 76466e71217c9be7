using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.LobbyService.InApp;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.Panels.Mca
{
    /// <summary>
    /// The offers carousel control. PostInitialize must run with the items before any swipe is
    /// applied.
    /// </summary>
    public interface IMcaUiControl : IDisposable
    {
        event Action<Monosyne.Input.SwipeDirection> OnSwiped;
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

        void PlaceItemCenterState();
        void PlaceItemRightState();
        void PlaceItemLeftState();

        /// <summary>
        /// Takes the index of the item to bring to the centre, and completes when the swipe does.
        /// </summary>
        Task SwipeControlElementsToCurrent(int currentItemIndex);
        Task PostInitialize(List<UserMessage> items, IUiControlFactory controlFactory);
    }
}
