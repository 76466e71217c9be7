/*
 * Loads a URL into a Stream, either directly or through LoadInQueue; both accept an optional
 * cancellation token.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.Model.VideoStreaming
{
    public interface IWebLoader
    {
        Task<Stream> Load(string url, CancellationToken cancellationToken = default(CancellationToken));
        Task<Stream> LoadInQueue(string url, CancellationToken cancellationToken = default(CancellationToken));
    }
}
