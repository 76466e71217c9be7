/*
 * Fills reel icons for multi-engine play, giving respin engines only the empty icon.
 */
using System;
using TelmeRia.Slot.Interfaces;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.Slot.Slot.Slot137.IconEnumerator
{
    internal class Slot137IconEnumeratorComponent : MultiEngineIconEnumeratorComponent
    {
        protected readonly int EmptyIconId;
        protected readonly IRespinHelper RespinHelper;
        public Slot137IconEnumeratorComponent(IRespinHelper respinHelper, int emptyIconId)
        {
            RespinHelper = respinHelper;
            EmptyIconId = emptyIconId;
        }

        protected override Func<int, int> GetIconsRandomFunc(int index)
        {
            // Engines the respin helper flags as respin engines get a function that ignores its
            // argument and always returns EmptyIconId. Other engines keep the base random
            // function.
            return !RespinHelper.IsRespinEngine(index)
                ? base.GetIconsRandomFunc(index)
                : (i) => EmptyIconId;
        }
    }
}
