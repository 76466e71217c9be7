/*
 * Registers the named conditions that the slot 282 scene logic asks about after each spin, such as
 * free spins starting, retriggering or ending, big wins, regular spins and stacked icons. Each
 * condition is a predicate over the current spin response and, where it uses one, the previous
 * response. Two of them are wrapped with the response provider, and one instance of IsFreeSpins is
 * shared by three registrations. RegisterConditions has to run before anything looks these keys
 * up, as Slot282SlotParams does for "IsFreeSpins".
 */
using System;
using System.Linq;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.SlotCommon.Slot282.Regular;
using TelmeRia.Slot.Common.SuperStack;

namespace TelmeRia.Slot.Slot.Slot282
{
  internal class Slot282ConditionRegistrar : IConditionRegistrar
  {
    private readonly IBetManagerProvider _betManagerProvider;
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    private readonly ViewReelsSuperStackDetector _stackDetector;
    private readonly Slot282RegularConfig _regularConfig;

    public Slot282ConditionRegistrar(
      IBetManagerProvider betManagerProvider,
      IResponseProvider<SpinResponse> responseProvider,
      ViewReelsSuperStackDetector stackDetector,
      Slot282RegularConfig regularConfig)
    {
      this._betManagerProvider = betManagerProvider;
      this._responseProvider = responseProvider;
      this._stackDetector = stackDetector;
      this._regularConfig = regularConfig;
    }

    public void RegisterConditions(IConditionProvider conditionProvider)
    {
      IsFreeSpins<SpinResponse> isFreeSpins = new IsFreeSpins<SpinResponse>();
      // Holds only on the first spin that has free spins after one that had none; with no previous
      // response the null-conditional comparison is false, so the very first response never counts
      // as a start.
      conditionProvider.RegisterCondition("IsFreeSpinsStart", new ResponseFuncCondition<SpinResponse>((current, previous) => current.FreeSpins.Count > 0 && previous?.FreeSpins.Count == 0));
      conditionProvider.RegisterCondition("IsStackedIcons", new ResponseFuncCondition<SpinResponse>(new Func<SpinResponse, SpinResponse, bool>(this.IsStackedIcons)));
      conditionProvider.RegisterCondition("IsFreeSpins", isFreeSpins);
      // Uses the same IsFreeSpins instance as "IsFreeSpins", combined with the current response's
      // scatter flag, so a scatter outside free spins does not count as a retrigger.
      conditionProvider.RegisterCondition("IsFreeSpinsReTrigger", isFreeSpins.And<SpinResponse, SpinResponse>(new FuncCondition<SpinResponse, SpinResponse>((current, previous) => current.IsScatter)).ToResponseCondition<SpinResponse>().WrapWithProvider(this._responseProvider));
      conditionProvider.RegisterCondition("IsFreeSpinsEnd", new IsFreeSpinsEnd<SpinResponse>());
      conditionProvider.RegisterCondition("IsExtraWin", new ResponseFuncCondition<SpinResponse>((current, previous) => current.WinType.IsBigWinOrMegaWin()));
      conditionProvider.RegisterCondition("IsRegularSpins", new IsRegularSpin<SpinResponse>(isFreeSpins, new IsReSpins<SpinResponse>()));
      // Example: with a TotalFeatureValue of 100, an ordinary 150 win that is not a bonus passes,
      // while a big or mega win of the same amount, or any win of 100 or less, fails.
      conditionProvider.RegisterCondition("RandomSoundPlay", new FuncCondition<SpinResponse>(r => r.WinAmount > this._betManagerProvider.BetManager.TotalFeatureValue && !r.WinType.IsBigWinOrMegaWin() && !r.IsBonus));
      // True only when there is no previous response, which marks the first response after
      // start-up.
      conditionProvider.RegisterCondition("OnStartCondition", new ResponseFuncCondition<SpinResponse>((current, previous) => previous == null).WrapWithProvider(this._responseProvider));
    }

    /// <summary>
    /// Needs a valid super stack whose icons all appear in the configured stacked-icon list;
    /// because All is true on an empty sequence, a valid stack with no icons also passes.
    /// </summary>
    private bool IsStackedIcons(SpinResponse current, SpinResponse previous)
    {
      SuperStackDescription superStack = this._stackDetector.GetSuperStack(current);
      return superStack.IsValid && superStack.StackIcons.All<IconInfo>(i => this._regularConfig.StackedIcons.Contains(i.IconId));
    }
  }
}
