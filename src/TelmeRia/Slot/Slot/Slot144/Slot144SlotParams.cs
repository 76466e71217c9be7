/*
 * Slot parameters with four lines and two super symbols (14 and 15), using V3 scenes. The icon
 * enumerator receives CorrectionFunc, which ignores its index and returns a random value from 4
 * through 9, because Random.Next excludes its upper bound.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot144;

class Slot144SlotParams : SeparatedResourceSlotParams
{
    private readonly Random _random;

    public Slot144SlotParams()
    {
        _random = new Random();
        LineCount = 4;
        SuperSymbols = new List<Symbol>
        {
            new(14, 4, 1),
            new(15, 4, 1),
        };
        SceneVersion = SceneVersion.V3;
    }

    private int CorrectionFunc(int index) => _random.Next(4, 10);

    public override IIconEnumerator CreateIconEnumerator() => 
        new SymbolEnumerator(ReelCount, LineCount, SuperSymbols, CorrectionFunc);
}
