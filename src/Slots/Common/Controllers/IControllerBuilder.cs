using System.Threading.Tasks;

namespace Slots.Common.Controllers
{
    /// <summary>
    /// Builds one controller: makes it and runs its initialization.
    /// </summary>
    public interface IControllerBuilder<TController>
    {
        Task<TController> BuildAsync();
    }
}
