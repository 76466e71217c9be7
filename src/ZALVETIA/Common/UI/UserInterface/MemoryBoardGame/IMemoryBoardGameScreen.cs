/*
 * Main board screen contract on the IPopupV3 base. It exposes holders for the top panel,
 * background, walkthrough and item lists, and raises button and animation events. It also offers
 * board and tooltip state switches plus three awaitable animations that take a CancellationToken.
 */
using Monosyne.Scene.V3;
using Monosyne.Utils;
using ZALVETIA.Common.UI.UserInterface.Maze;
using Slots.Common.StagesBase;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
    public interface IMemoryBoardGameScreen : IPopupV3<Monosyne.Unit>
    {
        ContainerNode TopPanelHolder { get; }
        ContainerNode BgHolder { get; }
        ContainerNode WalkthroughHolder { get; }
        /// <summary>
        /// Returned as List rather than a read-only type, so callers can add or remove entries
        /// through them.
        /// </summary>
        List<ContainerNode> ItemsList { get; }
        List<ContainerNode> HoldersList { get; }

        event Action FadeClicked;
        event Action PlantAnimEnd;
        event Action DisabledStateBtnClicked;
        event Action FirstStateBtnClicked;
        event Action BuyMoreBtnClicked;

        bool OverlapsTopArea(int index);
        

        void ShiftTopPanelUp();
        void RestoreTopPanelPosition();
        void SetScreenInactiveState();
        void HideScreenInactiveState();
        void SetPlantState(bool isPlant);
        Task ShowCoinsFoxAnimAsync(CancellationToken token);
        Task ShowExtraPickAnimAsync(CancellationToken token);
        void ShowActiveBoardState();
        void ShowDisabledBoardState();
        void ShowFirstBoardState();
        void ShowTooltipWaterAnimState();
        void ShowTooltipWaterDefaultState();
        /// <summary>
        /// Returns a Task, like ShowCoinsFoxAnimAsync, even though its name lacks the Async suffix.
        /// </summary>
        Task ShowWelcomeAnimation(CancellationToken token);
    }
}
