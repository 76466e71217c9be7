/*
 * Video view that loads from a URL, controls playback, and raises ended, failed (with a string)
 * and corrupted events.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.Popups.InApp
{
    public interface IVideoView
    {
        bool Initialized { get; }

        bool IsVideoPlaying { get; }

        float VideoDuration { get; }

        void EnableVideoSound(bool enable);

        event Action OnVideoEnded;

        event Action<string> OnVideoFailed;

        event Action OnVideoCorrupted;

        /// <summary>
        /// LoadAsync returns a success bool, and its token is optional.
        /// </summary>
        Task<bool> LoadAsync(string url, CancellationToken cancellation = default);

        void PauseVideo();

        void PlayVideo();

        Task ReplayVideoAsync();

        void StopVideo();

        AbstractNode Node { get; }
    }
}
