using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Authentication.SocialNetwork;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Shared.Minigame
{
    /// <summary>
    /// A bonus game a machine starts: its loading screen, its creation and loading, its run, and
    /// what it reports back (points won, the request to close it).
    /// </summary>
    public interface IBonusGame : IDisposable
    {
        event EventHandler<CountChangedEventArgs> PointsChanged;
        event EventHandler<CloseRequestEventArgs> CloseRequest;

        ContainerNode Scene { get; }
        AbstractNode LoadingScene { get; }

        void CreateLoadingScreen();
        void DestroyLoadingScreen();

        Task CreateAsync(ContainerNode contestContainerNode, Size leftSideInteractivePanelsSize, SlotFeatures pluginFeatures,
            CancellationToken token, ISlotRequestFacade requestFacade, ISocialService socialService, IEventAggregator eventAggregator);

        void Load(CancellationToken cancellationToken);
        void Start();
        void Pause(bool pause);
        void Stop();
        void Unload();
        void Destroy();
    }
}
