// Stand-in for the engine's event sending on V3 container nodes (Monosyne.Scene.V3): the event passes the node's
// event filters, then goes to the node.
using Monosyne.Events;

namespace Monosyne.Scene.V3
{
    public static class ContainerNodeExtensions
    {
        public static void SendEvent(this ContainerNode node, Event e)
        {
            node.DeliverEvent(e);
        }
    }
}
