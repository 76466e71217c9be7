/*
 * Declares activation, deactivation and asynchronous recovery for the Slot280 LockItLink feature.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot280.Slots.AllMine.LockItLink;

interface ISlot280LockItLinkActivator
{
    void Activate();

    void Deactivate();

    Task RecoveryAsync();
}
