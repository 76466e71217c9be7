/*
 * Win popup contract on the IPopupV3 base with a collect event, two holders and an Initialize
 * call. A lobby button state enum shares the file.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Effects.FlyCoins;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Screen;
using Slots.Common.StagesBase;
using System;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
    public interface IMemoryBoardGameWinPopup : IPopupV3<Monosyne.Unit>
    {
        event Action OnCollectClicked;

        LinearLayoutGroupNode ItemsHolder { get; }
        ContainerNode FlyCoinsHolder { get; }

        void Initialize();
    }

    /// <summary>
    /// None is declared first, so it is value 0 and the default.
    /// </summary>
    public enum MemoryBoardGameLobbyButtonState
    {
        None,
        Active,
        Ready,
        New,
        Error,
        Loading
    }
}
