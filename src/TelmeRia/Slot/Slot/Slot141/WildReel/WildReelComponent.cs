/*
 * Shows a full-reel wild over each reel whose response contains the wild icon, for each configured
 * engine. Load creates one wild scene per engine. ProcessEnvironment maps holder nodes for each
 * engine's reels and hangs a hidden reference object on each engine's first holder. Entering
 * MakeRequest fills the reference objects with matching reels and shows them; entering Stop hides
 * them and clears their positions. Engine indexes from the helper are used directly as list
 * indexes, so they must run 0..n-1 in order.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Common.ReferenceObjects;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot141.WildReel;

/// <summary>
/// Engine index plus the reel's index within that engine.
/// </summary>
public class Reel
{
    public int EngineIndex { get; set; }

    public int ReelIndex { get; set; }
}

/// <summary>
/// A reel paired with the scene node that marks its position.
/// </summary>
public class ReelHolder : Reel
{
    public ControlNode Node { get; set; } = default!;
}

public class Slot141MultiEngineWildReelComponent : EnvironmentComponent
{
    /// <summary>
    /// One per engine, in EngineIndexes order, and indexed by engine index.
    /// </summary>
    private readonly List<Slot141WildReelReferenceObject> _referenceObjects = new();

    private readonly IWildReelHelper _helper;
    private readonly IReelFinder _reelFinder;
    private readonly List<AbstractNode> _wildScenes = new();
    private readonly List<ControlNode> _wilds = new();
    private Game _game = default!;

    private GameComponent _slotScene = default!;
    private IList<ReelHolder>? _reelsHolders;
    private List<IGraphicsSlotParams>? _multiEngineParams;

    public Slot141MultiEngineWildReelComponent(IWildReelHelper helper, IReelFinder reelFinder)
    {
        _helper = helper;
        _reelFinder = reelFinder;
    }

    public override void Load(LoadContext context)
    {
        base.Load(context);
        _slotScene = context.Scene;
        _game = context.Game;

        // Loads the scene once per engine so each engine has its own node instance. With icon
        // index 15, the path becomes slot/wild_reel/wild15.object.
        for (var i = 0; i < _helper.EngineIndexes.Count; i++)
        {
            var wild = context.ResourceFactory.Load<AbstractNode>(string.Format(_helper.ScenePath, _helper.IconIndex));
            _wildScenes.Add(wild);
            _wilds.Add(wild.BfSearch<ControlNode>("wild"));
        }
    }

    public override void ProcessEnvironment()
    {
        // Holders must be mapped before the reference objects are built, because
        // InitReferenceObject reads _reelsHolders.
        _multiEngineParams = ((MultiEngineSlotParams)MachineEnvironment.SlotParams).Params;

        InitializeReelsPoints();
        InitReferenceObject();
    }

    public override void Subscribe()
    {
        base.Subscribe();

        GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequestParamEntered;
        GameStateMachine.Stop.Entered += OnStopEntered;
    }

    public override void Unsubscribe()
    {
        if (GameStateMachine != null)
        {
            GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequestParamEntered;
            GameStateMachine.Stop.Entered -= OnStopEntered;
        }

        base.Unsubscribe();
    }

    public override void Unload(LoadContext context)
    {
        _wildScenes.ForEach(x => x?.Dispose());

        base.Unload(context);
    }

    private void InitReferenceObject()
    {
        foreach (var engineIndex in _helper.EngineIndexes)
        {
            AddAnticipatorToReelHolder(engineIndex);
        }
    }

    private void AddAnticipatorToReelHolder(int engineIndex)
    {
        var wild = _wildScenes[engineIndex];
        var wildItemReference = new Slot141WildReelReferenceObject(_game, wild, _reelsHolders!);
        wildItemReference.Hidden = true;
        wildItemReference.AddChild(wild);
        _referenceObjects.Add(wildItemReference);

        // engineIndex * 5 picks the engine's first holder, because holders are added per engine in
        // reel order, five reels each. Engine 1 therefore uses holder 5, which is
        // wildHolder1_reel0.
        _reelsHolders![engineIndex * 5].Node.AddChild(wildItemReference);
    }

    private void InitializeReelsPoints()
    {
        _reelsHolders = new List<ReelHolder>();
        foreach (var engineIndex in _helper.EngineIndexes)
        {
            for (var i = 0; i < _multiEngineParams![engineIndex].ReelCount; i++)
            {
                // The node name comes from HolderPath, so engine 1, reel 3 gives
                // wildHolder1_reel3.
                var holderNode = _slotScene.BfSearch<ControlNode>(string.Format(_helper.HolderPath, engineIndex, i));
                var item = new ReelHolder
                {
                    EngineIndex = engineIndex,
                    ReelIndex = i,
                    Node = holderNode
                };
                _reelsHolders.Add(item);
            }
        }
    }

    private void OnMakeRequestParamEntered(SpinResponse current, SpinResponse previous)
    {
        // The finder reads the Stop state's current response, not the current parameter passed to
        // this handler.
        var reels = _reelFinder.FindReels(new[] {_helper.IconIndex});

        if (reels.Count == 0)
        {
            return;
        }

        foreach (var engineIndex in _helper.EngineIndexes)
        {
            var reelsInEngine = reels.Where(x => x.EngineIndex == engineIndex).ToArray();
            if (reelsInEngine.Any() == false)
            {
                continue;
            }

            foreach (var reel in reelsInEngine)
            {
                _referenceObjects[engineIndex].AddReel(reel);
            }

            // Only engines with at least one wild reel are shown; the others stay hidden.
            _referenceObjects[engineIndex].Hidden = false;
            _wilds[engineIndex].PostStateMachineEvent("show");
        }
    }

    private void OnStopEntered()
    {
        // Skips clearing when the finder reports no wild reels.
        if (_reelFinder.FindReels(new[] {_helper.IconIndex}).Count == 0)
        {
            return;
        }

        Clear();
    }

    private void Clear()
    {
        foreach (var engineIndex in _helper.EngineIndexes)
        {
            _wilds[engineIndex].PostStateMachineEvent("hide");
            _referenceObjects[engineIndex].Hidden = true;
            // Positions are emptied so the next MakeRequest starts fresh; otherwise AddReel would
            // keep appending to the old list.
            _referenceObjects[engineIndex].Positions.Clear();
        }
    }
}
