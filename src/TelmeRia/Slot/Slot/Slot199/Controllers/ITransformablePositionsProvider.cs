/*
 * Joins the landing and merge position contracts and adds initialization from an IReelsConfig.
 */
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot199.Controllers {
    interface ITransformablePositionsProvider :
        ILandingPositionsProvider,
        IMergePositionsProvider {
        void Initialize(IReelsConfig reelsConfig);
    }
}
