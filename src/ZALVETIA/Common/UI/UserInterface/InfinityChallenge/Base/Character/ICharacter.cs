/*
 * Declares a disposable board character with its container node, a start position setter and an
 * async move through a list of control node points.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.Character
{
    public interface ICharacter : IDisposable
    {
        #region Properties

        Monosyne.Scene.V3.ContainerNode CharacterNode { get; }

        #endregion

        #region Public functions

        Task MoveAsync(IList<Monosyne.Scene.V3.ControlNode> points);

        void InitializeStartPosition(Monosyne.Vector2D startPosition);

        #endregion
    }
}
