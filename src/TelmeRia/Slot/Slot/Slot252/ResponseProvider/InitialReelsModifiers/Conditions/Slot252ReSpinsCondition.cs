/*
 * Accepts ordinary respins: the respin count is positive and the game stage differs from the giant
 * respin stage id, which keeps giant respins out.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot252.ResponseProvider.InitialReelsModifiers.Conditions
{
    public class Slot252ReSpinsCondition : ICondition<SpinResponse>
    {
        private readonly int _giantRespinsGameStage;

        public Slot252ReSpinsCondition(int giantRespinsGameStage)
        {
            _giantRespinsGameStage = giantRespinsGameStage;
        }

        public bool IsSatisfied(SpinResponse response)
        {
            return response.ReSpinCount > 0 && response.GameStage != _giantRespinsGameStage;
        }
    }
}
