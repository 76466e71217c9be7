/*
 * Disposable controller initialized from a status, exposing availability and an Update event.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.Popups.StampCard
{
    public interface IStampCardBenefitController : IDisposable
    {
        bool Available { get; }

        event Action Update;

        void Init(StampCardBenefitStatus status);
    }
}
