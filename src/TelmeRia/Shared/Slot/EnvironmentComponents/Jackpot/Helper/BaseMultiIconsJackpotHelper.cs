using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper
{
    /// <summary>
    /// Jackpot helper of a machine with several jackpot icons: any of JackpotIconIds is a jackpot icon.
    /// </summary>
    public abstract class BaseMultiIconsJackpotHelper : BaseJackpotHelper
    {
        public abstract IList<int> JackpotIconIds { get; }

        public override bool IsJackpotIcon(int icon)
        {
            return JackpotIconIds.Contains(icon);
        }
    }
}
