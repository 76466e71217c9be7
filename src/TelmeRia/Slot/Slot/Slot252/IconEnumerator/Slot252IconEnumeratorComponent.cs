/*
 * Gives each engine index a function that ignores its argument and returns a random icon from the
 * first RandomIconsByEngine entry whose key set contains that index. LINQ First throws if no entry
 * contains it.
 */
using System;
using System.Linq;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot252.DataProviders.Engine;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot252.IconEnumerator
{
    internal class Slot252IconEnumeratorComponent : MultiEngineIconEnumeratorComponent
    {
        private readonly ISlot252EngineDataProvider _dataProvider;

        public Slot252IconEnumeratorComponent(ISlot252EngineDataProvider dataProvider)
        {
            _dataProvider = dataProvider;
        }

        protected override Func<int, int> GetIconsRandomFunc(int index)
        {
            var mapping = _dataProvider.RandomIconsByEngine.First(x => x.Key.Contains(index));
            return (i) => mapping.Value.RandomElement();
        }
    }
}
