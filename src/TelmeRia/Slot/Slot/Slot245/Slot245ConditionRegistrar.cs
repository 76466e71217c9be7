/*
 * Registers three named conditions with the condition provider: a jackpot update value condition,
 * a jackpot win check on progressive state, and a re-spins check that reads the current spin
 * response.
 */
namespace TelmeRia.Slot.Slot.Slot245
{
  using TelmeRia.Core.Conditions;
  using TelmeRia.Core.ReelNetAPI;
  using Slots.Common.API.Model.Machine;

  public class Slot245ConditionRegistrar : IConditionRegistrar
  {
    private readonly IResponseProvider<SpinResponse> _responseProvider;

    public Slot245ConditionRegistrar(IResponseProvider<SpinResponse> responseProvider) => this._responseProvider = responseProvider;

    public void RegisterConditions(IConditionProvider provider)
    {
      provider.RegisterCondition("JackpotUpdate", new ValueCondition<SpinResponse, int>(true));
      // Counts as a jackpot win only when progress is strictly above zero, so a state with
      // progress 0 does not match.
      provider.RegisterCondition("JackpotWin", new FuncCondition<ProgressiveState>(state => state.currentProgress > 0));
      // Wrapping with the response provider makes the check evaluate the provider's current spin
      // response rather than a value passed in.
      provider.RegisterCondition("IsReSpins", new IsReSpins<SpinResponse>().WrapWithProvider<SpinResponse>(this._responseProvider));
    }
  }
}
