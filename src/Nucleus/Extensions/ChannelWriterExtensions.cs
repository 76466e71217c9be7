/*
 * Writes one item to a channel, waiting for room through WaitToWriteAsync and retrying TryWrite if
 * the space was taken first. It returns without writing, and without an error, once the writer is
 * completed.
 */
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Nucleus.Logging;

namespace Nucleus.Extensions
{
    public static class ChannelWriterExtensions
    {
        public static async Task WritePayloadAsync<T>(this ChannelWriter<T> writer, T payload, LogContext logContext, CancellationToken cancellationToken)
        {
            while (await writer.WaitToWriteAsync().AsTask().WithCancellation(logContext, cancellationToken).ConfigureAwait(false))
            {
                if (writer.TryWrite(payload))
                {
                    return;
                }
            }
        }
    }
}
