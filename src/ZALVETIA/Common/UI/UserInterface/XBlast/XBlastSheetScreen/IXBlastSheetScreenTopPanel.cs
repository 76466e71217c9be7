/*
 * Declares the top panel of an XBlast sheet screen: it sets the extra-pick amount, the board
 * headers and a boards progress meter, exposes the scene nodes that callers fill, and raises click
 * events. Extra-pick activation is asynchronous. The header has a static form and an animated
 * form, and the animated one also takes a prize title.
 */
using System;
using System.Threading.Tasks;
using Monosyne.Core;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.XBlast.XBlastSheetScreen 
{
    public interface IXBlastSheetScreenTopPanel
    {
        void SetExtraPickAmount(int extraPicksAmount);

        void InitStaticBoardHeader(string blastGameBoardTitle);
        
        void InitAnimBoardHeader(string blastGameBoardTitle, string blastGameBlastPrizeTitle);

        ContainerNode ExtraPickContainer { get; }

        RenderStatesNode PrizeContainer { get; }

        ColorCorrectionNode ExtraPickIndication { get; }

        ControlNode LogoContainer { get; }

        event Action InfoButtonClicked;

        event Action ExtraPickButtonClicked;

        event Action ShowLoseScreen;

        /// <summary>
        /// boardPosition is shown against totalBoardsAmount.
        /// </summary>
        void InitBoardsProgressMeter(int boardPosition, int totalBoardsAmount);

        /// <summary>
        /// Takes the amount as a string, unlike SetExtraPickAmount, which takes an int.
        /// </summary>
        void ChangeExtraPickReward(string extraPicksAmount);

        /// <summary>
        /// Returns a Task so the caller can await the activation before going on.
        /// </summary>
        Task ActivateExtraPick();

        LinearLayoutGroupNode BoardItemsHolder { get; }
        LinearLayoutGroupNode TotalItemsHolder { get; }

        /// <summary>
        /// Shows the lose screen without a real loss.
        /// </summary>
        void ShowFakeLoseScreen();
    }
}
