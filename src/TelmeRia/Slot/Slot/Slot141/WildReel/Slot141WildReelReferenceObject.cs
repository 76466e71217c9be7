/*
 * Reference node that collects holder nodes for the reels where a wild should appear. AddReel
 * finds the holder by engine and reel index and adds its node to Positions.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.Common.ReferenceObjects;
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot141.WildReel;

public class Slot141WildReelReferenceObject : ReferenceNode
{
    private readonly IList<ReelHolder> _availablePoints;

    public Slot141WildReelReferenceObject(Game game, AbstractNode drawObject, IList<ReelHolder> availablePoints)
        : base(game, drawObject)
    {
        _availablePoints = availablePoints;
    }

    public void AddReel(Reel reel)
    {
        // A reel with no matching holder is silently ignored.
        var point = _availablePoints.FirstOrDefault(item => item.EngineIndex == reel.EngineIndex
                                                            && item.ReelIndex == reel.ReelIndex);
        if (point != null)
        {
            Positions.Add(point.Node);
        }
    }
}
