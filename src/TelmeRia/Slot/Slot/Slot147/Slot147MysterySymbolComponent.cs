/*
 * Reveals mystery symbols after the reels stop. Run finds every cell whose icon id lies in the
 * mystery range, then builds one parallel action. For each such cell it starts the mystery
 * animation, swaps in a substitute entity part way through, then switches the stopped entity's
 * drawable to the matching regular icon. When all cells are done, the substitute marker entities
 * are removed. The action runs on a private ActionActivator tied to the frame pulse. That
 * activator pauses while the scene is inactive, and the awaiter is released when the action's Done
 * fires.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot147 {
  internal class Slot147MysterySymbolComponent : SlotComponent, IRunnerComponent {
    private const int MysteryIconId = 38;
    private const int FirstMysteryIconId = 28;
    private const int LastMysteryIconId = 37;
    private const int FirstSubstituteIconId = 3;

    private ReelEngine _reelEngine;
    private ActionActivator _actionActivator;
    private Monosyne.Entities.Index _drawableIndex;


    public override void Initialize() {
      base.Initialize();
      var me = (TelmeRia.Shared.Slot.MultiEngine.MultiEngineMachineEnvironment)this.MachineEnvironment;
      _reelEngine = me.MultiReelEngines.ReelEngines[0];
      _actionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);
      _drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
      // This subscription is paired with the removal in Unsubscribe, so the scene does not keep
      // calling into a component that has been torn down.
      MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
    }

    public override void Unsubscribe() {
      MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
      base.Unsubscribe();
    }

    private void OnActiveChanged(GameComponent pulser) {
      _actionActivator.Pause = !pulser.Active;
    }

    private AbstractIntervalAction CreateAnimationActions(List<IconIndex> icons) {
      List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();

      // Every cell uses the duration of the mystery icon's unnamed action, so all reveals run on
      // the same timeline.
      float changeIconTime = _reelEngine.IconModel.Icon(MysteryIconId, true).GetActions()[string.Empty].DurationInMilliseconds;
      // stopIndent is four fifths of the duration. For a 1000 ms animation, the substitute appears
      // at 200 ms and the final drawable switch happens 800 ms later, at 1000 ms.
      float stopIndent = changeIconTime - changeIconTime / 5;
      for (int i = 0; i < icons.Count; i++) {
        IconIndex icon = icons[i];
        var e = _reelEngine.GetStopedEntity(icon.Reel, icon.Line);
        if (e != null) {
          actions.Add(new FuncIntervalAction(() => {
            _reelEngine.StartAnimation(e, string.Empty);
          }));

          // The steps are started alongside the animation: after the short delay, a substitute
          // entity carrying the mystery id and the target regular icon id is placed on the same
          // cell.
          actions.Add(new SequenceInterval(new DelayAction(changeIconTime - stopIndent),
                                           new FuncIntervalAction(() => _reelEngine.SubstituteEntity(icon.Reel, icon.Line, MysteryIconId, GetSubstituteIconId(icon.DrawableIndex))),
                                           new FuncIntervalAction(() => {
                                             // Animations are stopped on every entity carrying the
                                             // substitute marker, not just the one created for
                                             // this cell, because the cells share one timeline.
                                             Monosyne.Entities.Index markerIndex = _reelEngine.EntitiesEngine.GetComponentIndex(Shared.Slot.ReelEngineInfra.Systems.SubstituteSystem.SubstituteMarker);
                                             Monosyne.Entities.Filter filter = _reelEngine.EntitiesEngine.GetFilterByIndex(markerIndex);
                                             foreach (var s in _reelEngine.EntitiesEngine.GetEntities(filter).Array) {
                                               _reelEngine.StopAnimation(s, string.Empty);
                                             }
                                           }),
                                           new DelayAction(stopIndent),
                                           new FuncIntervalAction(() => e.Set(_drawableIndex, GetSubstituteIconId(icon.DrawableIndex))),
                                           new FuncIntervalAction(() => _reelEngine.StopAnimation(e, string.Empty))));
        }
      }

      // Marker entities are cleared only after every cell's sequence has finished, so no cell
      // loses its substitute early.
      return new SequenceInterval(new ParallelInterval(actions),
                                  new FuncIntervalAction(() => _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(Shared.Slot.ReelEngineInfra.Systems.SubstituteSystem.SubstituteMarker)));
    }

    /// <summary>
    /// Maps mystery ids 28 to 37 onto regular ids 3 to 12 in order. For example, 28 gives 3 and 33
    /// gives 8. Any id outside that range falls back to 3. The caller passes the value that
    /// IconIndex exposes as DrawableIndex.
    /// </summary>
    private int GetSubstituteIconId(int id) {
      if(id is < FirstMysteryIconId or > LastMysteryIconId) return FirstSubstituteIconId;
      int index = id - FirstMysteryIconId;
      return FirstSubstituteIconId + index;
    }

    /// <summary>
    /// Scans the response's view reels, with i as the reel and j as the line, for ids from 28
    /// through 37. Id 38 is not in that range, so it is never collected.
    /// </summary>
    private List<IconIndex> GetMysteryIcons(List<List<int>> viewReels) {
      List<IconIndex> icons = new List<IconIndex>();
      for (int i = 0; i < viewReels.Count; i++) {
        for (int j = 0; j < viewReels[i].Count; j++) {
          var iconId = viewReels[i][j];
          if (iconId is >= FirstMysteryIconId and <= LastMysteryIconId) {
            icons.Add(new IconIndex(i, j, iconId));  
          }
        }
      }
      return icons;
    }

    public void Run(Awaiter<bool> awaiter) {
      var icons = GetMysteryIcons(GameStateMachine.Stop.CurrentResponse.ViewReels);
      // When no mystery icon landed, the method returns before AddRef, so the awaiter is not held.
      if (!icons.Any())
        return;
      
      awaiter.AddRef();
      var action = CreateAnimationActions(icons);
      // Any action still running is stopped before the new one is installed and started.
      _actionActivator.Stop();
      _actionActivator.Action = action;
      _actionActivator.Start();

      // The awaiter is released once, on the first Done of this action.
      EventUtils.SubscribeFireOnceEvent(a => action.Done += a,
                                         a => action.Done -= a,
                                         () => awaiter.Release());
    }
  }
}
