using System.Threading.Tasks;

namespace ZALVETIA.Common.Utils
{
    /// <summary>
    /// Asks the player whether to leave the app; the task completes true when they confirm.
    /// </summary>
    public interface IApplicationExit
    {
        Task<bool> PromptExit();
    }
}
