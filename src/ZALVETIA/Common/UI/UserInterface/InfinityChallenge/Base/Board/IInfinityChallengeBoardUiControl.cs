/*
 * Declares the challenge board control. It is disposable and has background sound, a root node,
 * spot control nodes, avatar and mission card holders, its board type, card opening tasks and
 * start, progress and finish state switches.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.Board
{
    public interface IInfinityChallengeBoardUiControl : IDisposable, Slots.Common.StagesBase.IBackgroundSound
    {
        #region Properties

        #region Events
        
        event Action MissionCardClicked;

        #endregion

        Monosyne.Scene.V3.AbstractNode RootNode { get; }

        IList<Monosyne.Scene.V3.ControlNode> Spots { get; }

        #endregion

        #region Public functions

        Task OpenRewardCardAsync();

        /// <summary>
        /// Only the mission card opening accepts a cancellation token.
        /// </summary>
        Task OpenMissionCardAsync(CancellationToken token);

        Monosyne.Scene.V3.ContainerNode UserAvatarHolder { get; }

        Monosyne.Scene.V3.ContainerNode MissionCardHolder { get; }

        Slots.Common.Infinity.InfinityChallengeBoardType BoardType { get; }

        void ActivateStartState();

        /// <summary>
        /// Of the three state switches, only finishing is awaitable.
        /// </summary>
        Task ActivateFinishState();
        void ActivateProgressState();
        void BoardMissionCardClicked();

        #endregion
    }
}
