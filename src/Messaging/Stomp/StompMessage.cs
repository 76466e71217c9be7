/*
 * Wraps a received frame with an acknowledger and records whether acknowledgement has succeeded.
 * TryAcknowledgeOnce asks the acknowledger only while the flag is false and sets the flag only
 * when the acknowledger reports success, so a failed attempt can be retried.
 */
using System.Threading.Tasks;
using Messaging.Stomp.Frames;

namespace Messaging.Stomp
{
    public class StompMessage : IAcknowledgeable
    {
        private readonly IStompAcknowledger _acknowledger;

        public readonly StompFrameBase Frame;

        public bool Acknowledged { get; private set; }

        public StompMessage(StompFrameBase frame, IStompAcknowledger acknowledger)
        {
            _acknowledger = acknowledger;
            Frame = frame;
            Acknowledged = false;
        }
        
        public async Task TryAcknowledgeOnce()
        {
            if(Acknowledged)
                return;

            var acknowledged = await _acknowledger.TrySendAcknowledgeOnce(this);

            if (acknowledged)
                Acknowledged = true;
        }
    }
}
