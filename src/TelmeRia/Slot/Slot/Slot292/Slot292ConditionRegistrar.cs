/*
 * Registers two named conditions, each evaluated against the spin response from the injected
 * provider. "IsSuperFreeSpins" holds for free spin mode id 1, and "IsFreeSpins" holds for free
 * spins in general, so consumers can look them up by these names.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Conditions;

namespace TelmeRia.Slot.Slot.Slot292
{
  public class Slot292ConditionRegistrar : IConditionRegistrar
  {
    private readonly IResponseProvider<SpinResponse> _responseProvider;

    public Slot292ConditionRegistrar(IResponseProvider<SpinResponse> responseProvider) =>
      _responseProvider = responseProvider;

    public void RegisterConditions(IConditionProvider conditionProvider)
    {
      ICondition isSuperFreeSpinCondition =
        new IsFreeSpinModeId<SpinResponse>(1)
          .WrapWithProvider(_responseProvider);

      conditionProvider.RegisterCondition("IsSuperFreeSpins", isSuperFreeSpinCondition);

      ICondition isFreeSpinCondition =
        new IsFreeSpins<SpinResponse>().WrapWithProvider(_responseProvider);

      conditionProvider.RegisterCondition("IsFreeSpins", isFreeSpinCondition);
    }
  }
}
