/*
 * Splits one batch of random-wild target cells among several source icons and animates each share
 * through its own per-reel controller. PlaceAsync reads the source icons from the current spin
 * response and builds one placement per configured reel that holds a source icon. It then hands
 * the targets out to those placements in turn and waits for all of them together. Inner
 * controllers are created once in the constructor, one per super-free-spins reel, and reused on
 * every spin.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot236.RandomWild;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot279.FreeSpinsLogic.RandomWild;

public class Slot279CompositeRandomWildPlacementController : ISlot236RandomWildPlacementController
{
    private readonly Slot279FreeSpinsConfig _config;
    private readonly ICondition _isSuperFs;

    private readonly IResponseProvider<SpinResponse> _responseProvider;
    private readonly IDictionary<int, Slot279RandomWildPlacementController> _innerControllers =
        new Dictionary<int, Slot279RandomWildPlacementController>();

    public Slot279CompositeRandomWildPlacementController(Slot279PlacementControllerFactory controllerFactory,
        IConditionProvider conditionProvider,
        IResponseProvider<SpinResponse> responseProvider,
        Slot279FreeSpinsConfig config)
    {
        _responseProvider = responseProvider;
        _config = config;
        // The pool is keyed by reel index, so a reel listed twice makes Dictionary.Add throw. The
        // super list sizes the pool because both modes look their controllers up here.
        foreach (var reelIndex in config.SuperFreeSpinsWildReelIndexes)
            _innerControllers.Add(reelIndex, controllerFactory.Create());
        _isSuperFs = conditionProvider.GetCondition<ICondition>("IsSuperFreeSpins");
    }

    public Task PlaceAsync(IList<IconIndex> wildIndexes, CancellationToken token)
    {
        var sourcePositions = GetSourceIconPositions();
        var placements = CreatePlacements(sourcePositions);
        // The iterator starts at -1 so the first MoveNext lands on the first placement. With
        // placements A and B, five targets and the iterator wrapping, A gets the 1st, 3rd and 5th
        // targets and B gets the 2nd and 4th.
        var iterator = new CircularIterator<PlacementIndex>(placements, -1);
        foreach (var index in wildIndexes)
        {
            iterator.MoveNext();
            var placement = iterator.Current;
            placement.Wilds.Add(index);
        }
        // Every placement is started, including one that received no targets; its controller still
        // plays the source icon's transition animation.
        return Task.WhenAll(placements.Select(i => i.Controller.PlaceAsync(i.SourcePosition, i.Wilds, token)));
    }
            
    private IList<PlacementIndex> CreatePlacements(IList<IconIndex> sourcePositions)
    {
        var placements = new List<PlacementIndex>();
        // Every reel in the normal list must also appear in the super list, because the indexer
        // below throws for a reel that has no inner controller.
        foreach (var reelIndex in _isSuperFs.IsSatisfied()
            ? _config.SuperFreeSpinsWildReelIndexes
            : _config.FreeSpinsWildReelIndexes)
        {
            // Only the first source icon on each reel is used. A reel with no source icon is
            // skipped and gets no share of the targets.
            var position = sourcePositions.FirstOrDefault(i => i.Reel == reelIndex);
            if (position == null)
                continue;
            placements.Add(new PlacementIndex(position, _innerControllers[reelIndex], new List<IconIndex>()));
        }
        return placements;
    }

    private IList<IconIndex> GetSourceIconPositions()
    {
        return _responseProvider.Current.FindIcons(_config.RandomWildIconId);
    }
        
    /// <summary>
    /// Nothing needs resetting here, because placements and their target lists are rebuilt on every
    /// PlaceAsync call.
    /// </summary>
    public void Clear()
    {
    }
            
    /// <summary>
    /// Pairs one source icon with its reel's controller and with the target list that is filled
    /// during distribution.
    /// </summary>
    internal class PlacementIndex
    {
        public IconIndex SourcePosition { get; }
        public Slot279RandomWildPlacementController Controller { get; }
        public IList<IconIndex> Wilds { get; }

        public PlacementIndex(IconIndex sourcePosition, Slot279RandomWildPlacementController controller,
            IList<IconIndex> wilds)
        {
            SourcePosition = sourcePosition;
            Controller = controller;
            Wilds = wilds;
        }
    }
}
