using System.Threading.Tasks;

namespace Slots.Common.Utils.Http
{
    /// <summary>
    /// The user agent the game's HTTP requests go out with.
    /// </summary>
    public interface IUserAgentProvider
    {
        Task<string> GetUserAgentAsync();
    }
}
