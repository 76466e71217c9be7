using System.Threading.Tasks;

namespace Slots.Common.Controllers
{
    /// <summary>
    /// A controller that prepares itself (loads its views) before it is started.
    /// </summary>
    public interface IInitializableController
    {
        Task InitializeAsync();
    }
}
