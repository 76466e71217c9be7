/*
 * Starts a bonus game as a task, with no cancellation token.
 */
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.Components.StartBonus
{
    public interface IBonusGameLauncher
    {
        Task StartBonusAsync();
    }
}
