using System;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.BoardComplete
{
    /// <summary>
    /// Board completion popup whose result carries no value.
    /// </summary>
    public interface IBoardGameCompletePopup : Slots.Common.StagesBase.IPopupV3<Monosyne.Unit>
    {
        #region Events

        /// <summary>
        /// Кнопка "Принять приз" нажатия
        /// </summary>
        event Action OkButtonClicked;

        #endregion
        
        #region Public functions

        /// <summary>
        /// Инициализация попапа в том текущем состоянии, которое соответствует текущей доске.
        /// Назначение этого метода - установить текст, показать нужную коробку для открытия.
        /// </summary>
        /// <param name="boardType"> Тип доски </param>
        /// <param name="boardIndex"> Порядковый номер доски </param>
        /// <param name="isLastBoard"> Завершается последняя доска? </param>
        void InitializePopupState(Slots.Common.Infinity.InfinityChallengeBoardType boardType, int boardIndex, bool isLastBoard);

        /// <summary>
        /// Holders for the completion animation and the reward layout.
        /// </summary>
        Monosyne.Scene.V3.ContainerNode AnimationHolder { get; }

        Monosyne.Scene.V3.Layout.LinearLayoutGroupNode RewardArea { get; }

        #endregion
    }

    /// <summary>
    /// Infinity variant that adds a coins collect video.
    /// </summary>
    public interface IInfinityChallengeBoardCompletePopup : IBoardGameCompletePopup
    {
        #region Public functions

        Task CoinsCollectVideo_ShowAsync();
        #endregion
    }
}
