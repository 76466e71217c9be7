/*
 * Declares a disposable shrinking mission card that exposes its card node and button, an awaitable
 * shrink, and idle, hide, shrink and mega state switches.
 */
using System;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.Mission
{
    public interface IInfinityChallengeShrinkingCard : IDisposable
    {
        #region Properties

        Monosyne.Scene.V3.ContainerNode CardNode { get; }

        Monosyne.Scene.V3.Widgets.ButtonNode MissionCardButton { get; }

        #endregion

        #region Public functions

        /// <summary>
        /// The only awaitable member.
        /// </summary>
        Task ShrinkAsync();

        void MissionCard_Idle();

        void MissionCard_Hide();

        void MissionCard_Shrink();

        void SceneShrinkingCardRoot_Mega();



        #endregion
    }
}
