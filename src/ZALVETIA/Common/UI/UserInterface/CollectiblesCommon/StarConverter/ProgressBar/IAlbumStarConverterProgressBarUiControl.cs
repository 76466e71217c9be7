/*
 * Disposable star converter progress bar with chest points. It has a write-only Progress value and
 * a fill-sound toggle, and sets per-point prices. Cancellable async state and scale animations
 * address a point by index. SetChestPointsCount sets how many points there are, ChestContainers
 * exposes their nodes, and ChestPointClicked reports an int.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter.ProgressBar
{
    public interface IAlbumStarConverterProgressBarUiControl : IDisposable
    {
        event Action<int> ChestPointClicked;
        float Progress { set;}
        IList<ContainerNode> ChestContainers { get; }
        void SetProgressBarFillSound(bool isEnabled);
        void SetChestPointPrice(int chestPointIndex, int price);
        Task SetChestPointStateAsync(int index, bool isActive, CancellationToken cancellationToken);
        Task ScaleUpChestPointHolder(int index, CancellationToken cancellationToken);
        Task ScaleDownChestPointHolder(int index, CancellationToken cancellationToken);
        void SetChestPointsCount(int count);
        List<float> GetChestPointsPositions(int count);
    }
}
