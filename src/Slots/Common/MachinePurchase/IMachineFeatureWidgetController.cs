using System;

namespace Slots.Common.MachinePurchase
{
    /// <summary>
    /// Runs the widget that shows a purchase's machine feature benefits; disposing it removes the widget.
    /// </summary>
    public interface IMachineFeatureWidgetController : IDisposable
    {
    }
}
