using System;

namespace Slots.Common.Events
{
    /// <summary>
    /// Asks for the global loading overlay; whoever shows it puts the overlay here, and the sender
    /// disposes it to take the overlay away again. Nobody listening leaves it null: no overlay.
    /// </summary>
    public class ShowGlobalOverlayEvent
    {
        public IDisposable Overlay { get; set; }
    }
}
