using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;

namespace Slots.Common.Images
{
    public interface ILoadImageHelper : IDisposable
    {
        /// <summary>The name of the owner, told in the log when a load fails.</summary>
        string Tag { get; set; }

        Task<bool> LoadImageAsync(ContainerNode holder, string url, bool clearHolder = false, CancellationToken token = default);
    }
}
