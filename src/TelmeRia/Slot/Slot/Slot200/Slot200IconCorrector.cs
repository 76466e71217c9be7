/*
 * Rewrites one column of the first engine's sub view reels after each spin request. It subscribes
 * to the MakeRequest state's ParamedEntered event and passes the new response's view reels to
 * CorrectReels. When every entry of view reel column 2 is id 2, rows 0 to 2 of column 2 in sub
 * view reels 0 are set to 12. Id 12 is also the super symbol id registered in Slot200SlotParams.
 */
#nullable disable
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.Slot.Slot200
{
  public class Slot200IconCorrector : EnvironmentComponent
  {
    private const int MiddleReelIndex = 2;

    public override void Subscribe()
    {
      base.Subscribe();
      this.GameStateMachine.MakeRequest.ParamedEntered += this.MakeRequestParamedEntered;
    }

    private void MakeRequestParamedEntered(SpinResponse current, SpinResponse previous)
    {
      this.CorrectReels(current.ViewReels);
    }

    public override void Unsubscribe()
    {
      // The null check lets Unsubscribe run even when no game state machine was set.
      if (this.GameStateMachine != null)
        this.GameStateMachine.MakeRequest.ParamedEntered -= this.MakeRequestParamedEntered;
      base.Unsubscribe();
    }

    private void CorrectReels(List<List<int>> viewReels)
    {
      // TrueForAll returns true for an empty list, so an empty column also leads to the rewrite.
      if (!viewReels[2].TrueForAll((x => x == 2)))
        return;
      var iconHolderViewReels = ((MultiEngineMachineEnvironment)this.MachineEnvironment).MultiResponseHolder;
      var subViewReels = iconHolderViewReels.SubViewReels[0];
      
      // The change is made on the holder's sub view reels, not on the response's ViewReels.
      subViewReels[2][0] = 12;
      subViewReels[2][1] = 12;
      subViewReels[2][2] = 12;
    }
  }
}
