/*
 * Declares the bingo reward popup with a Unit result, a reward formula layout, a flying coins
 * container, a collect event and a won lines setter.
 */
using System;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Hercules.BingoBoard
{
    public interface IBingoBoardRewardPopup : Slots.Common.StagesBase.IContentViewWithResult<Facebook.Common.Unit>
    {
        #region Properties

        Monosyne.Scene.V3.Layout.LinearLayoutGroupNode RewardFormulaHolder { get; }
        Monosyne.Scene.V3.ContainerNode FlyingCoinsAnimationHolder { get; }

        #endregion

        #region Events

        event Action CollectClicked;

        #endregion

        #region Public functions

        /// <summary>
        /// Receives a Task already created by the caller, not a factory.
        /// </summary>
        Task ExecuteActionWithCoinsFlyingSound(Task action);

        void SetDaubInfoData(int wonBingoLines);

        #endregion
    }
}
