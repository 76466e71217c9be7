/*
 * Accepts giant respins: respins remain and the game stage equals the id given to the constructor.
 * Built with the same id as Slot252ReSpinsCondition, every respin response matches exactly one of
 * the two.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot252.ResponseProvider.InitialReelsModifiers.Conditions
{
    public class Slot252GiantReSpinsCondition : ICondition<SpinResponse>
    {
        private readonly int _giantRespinsGameStage;

        public Slot252GiantReSpinsCondition(int giantRespinsGameStage)
        {
            _giantRespinsGameStage = giantRespinsGameStage;
        }

        public bool IsSatisfied(SpinResponse response)
        {
            return response.ReSpinCount > 0 && response.GameStage == _giantRespinsGameStage;
        }
    }
}
