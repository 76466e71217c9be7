using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot197.Scoops
{
    /// <summary>
    /// Runs animations and updates; await it before relying on the new state.
    /// </summary>
    internal interface IUpdatableComponent
    {
        /// <summary>
        /// Executes animations and update actions
        /// </summary>
        Task UpdateAsync();
    }
}
