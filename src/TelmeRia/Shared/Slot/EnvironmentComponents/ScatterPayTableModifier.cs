using TelmeRia.Shared.Slot.ScatterGame;

namespace TelmeRia.Shared.Slot.EnvironmentComponents
{
    /// <summary>
    /// Puts the machine's current bet (lines, bet id, feature value) on a scatter request, as the scatter pay
    /// table is reckoned on it; the same values Slot263's wheel of fortune sends.
    /// </summary>
    public class ScatterPayTableModifier
    {
        private readonly MachineEnvironment _environment;

        public ScatterPayTableModifier(MachineEnvironment environment)
        {
            _environment = environment;
        }

        public virtual void ModifyScatterPayTable(AbstractScatterApiRequest request)
        {
            var betManager = _environment.BetManager;
            request.LinesCount = betManager.LinesCount;
            request.BetId = betManager.BetId;
            request.BetFeatureValue = betManager.TotalFeatureValue;
        }
    }
}
