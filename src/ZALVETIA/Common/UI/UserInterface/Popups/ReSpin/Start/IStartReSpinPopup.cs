/*
 * Re-spin start popup that raises Showed and is initialized with maximum and current re-spins.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.Popups.ReSpin.Start
{
    public interface IStartReSpinPopup
    {
        event Action Showed;

        void Init(int maxReSpinAmount, long currentReSpins);
    }
}
