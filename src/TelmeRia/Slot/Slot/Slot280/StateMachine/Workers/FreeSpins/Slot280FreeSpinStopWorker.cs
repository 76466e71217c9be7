/*
 * Stops every reel engine in parallel at the end of a free spin. For each engine it builds one
 * action that plays the reel stop sound and then handles each reel in turn: it stops the reel on
 * the symbols held for that engine and reel in the response holder's SubViewReels, waits for it to
 * land and clears all anticipations. The action then waits for the whole slot to stop. The
 * combined action runs on the frame pulse, and DoWorkAsync finishes when it does.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot280.StateMachine.Workers;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Utils.Containers;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot280.StateMachine.Workers.FreeSpins
{
  public class Slot280FreeSpinStopWorker : IWorker
  {
    private readonly IFramePulse _framePulse;
    private readonly IReelSoundModel _soundModel;
    private readonly IMultiReelEngine _multiReelEngine;
    private readonly IMultiEngineResponseHolder _responseHolder;

    public Slot280FreeSpinStopWorker(IFramePulse framePulse, IReelSoundModel soundModel, IMultiReelEngine multiReelEngine, IMultiEngineResponseHolder responseHolder)
    {
      _soundModel = soundModel;
      _framePulse = framePulse;
      _multiReelEngine = multiReelEngine;
      _responseHolder = responseHolder;
    }
    
    /// <summary>
    /// The engine index selects both the reel engine and its row in SubViewReels, so the holder
    /// must hold an entry for every engine index.
    /// </summary>
    private AbstractIntervalAction GetEngineStopAction(int engineIndex) =>
      new SlotStopActionBuilder(_multiReelEngine.ReelEngines[engineIndex], _soundModel, BuildType.Multi)
        .AddReelStopSound()
        .AddReelStopAction((builder, reelIndex) => builder
            .AddReelStop(_responseHolder.SubViewReels[engineIndex][reelIndex])
            .AddWaitReelStop()
            .AddStopAllAnticipations(), 
          BuildType.Multi)
        .AddWaitSlotStop()
        .Build();
    
    public Task DoWorkAsync(CancellationToken token)
    {
      // Each engine's stop sequence is built inside the factory lambda, so every engine gets its
      // own action.
      AbstractIntervalAction stopAction = MultiEngineUtils.CreateAllEnginesParallelAction(_multiReelEngine.ReelEngines, i => GetEngineStopAction(i));
      
      return _framePulse.StartActionSafeAsync(stopAction, token);
    }
  }
}
