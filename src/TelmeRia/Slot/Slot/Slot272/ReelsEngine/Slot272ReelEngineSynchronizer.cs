/*
 * Writes consecutive enumeration index values into the entities an engine has cached at (0, i).
 * Synchronizing starts the values at 0, and desynchronizing starts them at a random value from
 * RandomUtils.Next(0, 100).
 */
using TelmeRia.Core;
using Monosyne.Ext.Utils;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot272.ReelsEngine
{
    internal class Slot272ReelEngineSynchronizer
    {
        public void SynchronizeEngine(IReelEngine engine)
        {
            SetEnumerationIndexForEngine(engine, () => 0);
        }
        
        public void DeSynchronizeEngine(IReelEngine engine)
        {
            SetEnumerationIndexForEngine(engine, () => (uint) RandomUtils.Next(0, 100));
        }

        private void SetEnumerationIndexForEngine(IReelEngine engine, System.Func<uint> startValueGetter)
        {
            var startValue = startValueGetter();
            var enumerationIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.EnumerationIndex);
            
            // For LineCount 3, i visits 3, 2, 1, 0, -1 and -2. An absent entity is skipped and
            // does not use up a value.
            for (int i = engine.ReelConfig.LineCount; i > -3 ; i--)
            {
                if (engine.EntityCache.TryGet(0, i, out var entity))
                {
                    entity.Set(enumerationIndex, startValue++);
                }
            }
        }
    }
}
