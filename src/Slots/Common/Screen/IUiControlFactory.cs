using System.Threading;
using System.Threading.Tasks;

namespace Slots.Common.Screen
{
    /// <summary>
    /// Builds UI controls from the scene named by their SceneResource attribute, and initializes them.
    /// The values fill the {placeholders} of a dynamic scene path in order.
    /// </summary>
    public interface IUiControlFactory
    {
        T CreateAndInitialize<T>(params object[] attributeValues) where T : UiControl;

        Task<T> CreateAndInitializeAsync<T>(params object[] attributeValues) where T : UiControl;

        Task<T> CreateAndInitializeAsync<T>(CancellationToken token, params object[] attributeValues) where T : UiControl;
    }
}
