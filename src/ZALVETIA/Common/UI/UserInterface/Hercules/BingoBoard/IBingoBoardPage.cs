/*
 * Declares the bingo board page: an info tooltip holder, lists of cell, pegasus and cell tooltip
 * holders, a start animation event and music control.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Hercules.BingoBoard
{
    public interface IBingoBoardPage
    {
        #region Properties

        Monosyne.Scene.V3.ContainerNode InfoTooltipHolder { get; }

        IList<Monosyne.Scene.V3.ContainerNode> CellHolders { get; }

        IList<Monosyne.Scene.V3.ContainerNode> PegasusHolders { get; }

        IList<Monosyne.Scene.V3.ContainerNode> CellTooltipHolders { get; }

        #endregion

        #region Events

        event Action StartAnimationFinished;

        #endregion

        #region Public functions

        /// <summary>
        /// Takes a Func, so the action is invoked by the implementer rather than already running.
        /// </summary>
        Task ShowActionWithFadeAsync(Func<Task> action);

        void PlayMusic();

        void StopMusic();
        #endregion
    }
}
