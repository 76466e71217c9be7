/*
 * Dance board contracts: a builder that creates a controller from a model asynchronously, and a
 * character with an id, a current point, forward moves and a win.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Components.BoardGame
{
    public interface IDanceBoardBuilder<TModel>
    {
        Task<IDanceBoardController<TModel>> BuildAsync(TModel model);
    }

    public interface IDanceBoardCharacterController
    {
        int Id { get; }
        IDanceBoardPointController CurrentPosition { get; }
        void MoveForward(int stepsCount);
        Task MoveForwardAsync(int stepsCount);
        Task WinAsync();
    }
}
