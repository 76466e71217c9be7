/*
 * Declares a service popup that returns Close or ResetApp and supports orientation changes and
 * back navigation. It accepts LinearLayout containers for a time-scale control and for extra
 * options.
 */
using Slots.Common.Navigation;
using Slots.Common.StagesBase;
using Monosyne.Ext.Layouts.V3;

namespace ZALVETIA.Common.UserInterface.Popups
{
    public interface IServicePopup
        : IPopupV3<ServicePopupResult>,
            IChangeOrientationSupport,
            INavigationBackSupport
    {
        void TimeScaleInitialize(LinearLayout timeScaleLayout);
        void AppendNewOption(LinearLayout linearLayout);
    }

    public enum ServicePopupResult
    {
        Close,
        ResetApp
    }
}
