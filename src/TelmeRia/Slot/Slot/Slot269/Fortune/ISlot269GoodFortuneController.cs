/*
 * Good fortune feature resources: cancellable async load, unload, and an interval action holding
 * its animations.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot269.Fortune
{
    public interface ISlot269GoodFortuneController
    {
        Task LoadAsync(CancellationToken token);
        void Unload();
        
        AbstractIntervalAction GetAnimationActions();
    }
}
