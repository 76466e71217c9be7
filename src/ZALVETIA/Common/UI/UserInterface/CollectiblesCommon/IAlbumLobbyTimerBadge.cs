/*
 * Disposable lobby timer badge that exposes its scene and takes the remaining time as a TimeSpan.
 */
using System;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon
{
    public interface IAlbumLobbyTimerBadge : IDisposable
    {
        AbstractNode Scene { get; }

        void SetTimerData(TimeSpan timeLeft);
    }
}
