/*
 * Supplies the wild-reel settings: the scene path and holder name patterns, wild icon index 15,
 * and engines 0 and 1. EngineIndexes returns a new array on each read.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot141.Engine;

namespace TelmeRia.Slot.Slot.Slot141.WildReel;

public class Slot141WildReelHelper : IWildReelHelper
{
    public string ScenePath => @"slot/wild_reel/wild{0}.object";

    public string HolderPath => "wildHolder{0}_reel{1}";

    public int IconIndex => 15;

    public IList<int> EngineIndexes => new[] {0, 1};
}
