/*
 * Finds which reels of the Stop state's response view contain any of the given icons. It converts
 * each flat reel position into an engine index and a reel index within that engine through the
 * engine helper.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot141.Engine;

namespace TelmeRia.Slot.Slot.Slot141.WildReel;

public class Slot141ReelFinder : SlotComponent, IReelFinder
{
    private readonly IEngineHelper _engineHelper;

    protected virtual SpinResponse? Response => GameStateMachine.Stop.CurrentResponse;

    public Slot141ReelFinder(IEngineHelper engineHelper)
    {
        _engineHelper = engineHelper;
    }

    public virtual System.Collections.Generic.IList<Reel> FindReels(System.Collections.Generic.IEnumerable<int> icons)
    {
        // A missing response or missing view reels gives an empty result instead of an exception.
        if (Response?.ViewReels == null)
        {
            return new Reel[0];
        }

        var allReelsWithIcons = Response.ViewReels
            .Select((reel, index) => new {reel, index})
            .Where(item => item.reel.Any(icon => icons.Contains(icon)))
            .Select(item => item.index)
            .Distinct()
            .Select(reel => new Reel
            {
                EngineIndex = _engineHelper.GetEngineIndex(reel),
                ReelIndex = _engineHelper.GetReelIndex(reel)
            });


        return allReelsWithIcons.ToArray();
    }
}
