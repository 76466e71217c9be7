using System;
using System.Threading.Tasks;
using Messaging.Stomp.Frames;
using XLog;

namespace Messaging.Stomp
{
    /// <summary>
    /// Acknowledges a MESSAGE frame with an ACK naming its subscription and message id; in auto
    /// mode the server needs none, so messages count as acknowledged at once.
    /// </summary>
    public class StompAcknowledger : IStompAcknowledger
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(StompAcknowledger));

        private readonly IStompSender _sender;
        private readonly IStompSettings _settings;

        public StompAcknowledger(IStompSender sender, IStompSettings settings)
        {
            _sender = sender;
            _settings = settings;
        }

        public async Task<bool> TrySendAcknowledgeOnce(StompMessage message)
        {
            if (_settings.AcknowledgeMode == StompAcknowledgeMode.Auto)
                return true;

            if (!(message.Frame is StompMessageFrame messageFrame))
                return false;

            try
            {
                await _sender.SendStompFrame(new StompAckFrame {SubscriptionId = messageFrame.SubscriptionId, MessageId = messageFrame.MessageId});
                return true;
            }
            catch (Exception e)
            {
                Log.Error(Logging.Category, $"Acknowledging message {messageFrame.MessageId} failed", e);
                return false;
            }
        }
    }
}
