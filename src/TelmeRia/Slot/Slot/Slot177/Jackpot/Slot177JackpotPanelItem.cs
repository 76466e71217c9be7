using System.Collections.Generic;
using Monosyne.Components;
using TelmeRia.PririTix;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;

namespace TelmeRia.Slot.Slot.Slot177.Jackpot
{
    /// <summary>
    /// A jackpot of slot 177's panel: item i is the panel's node "jackpot_i" and the jackpot of progressive
    /// state JackpotProgressiveStateStartId + i (so the last of the six is the platinum jackpot, state 6).
    /// </summary>
    internal class Slot177JackpotPanelItem : JackpotPanelItem, IPostConstructionWithParameter<JackpotPanelItemParameters>
    {
        private const string SceneIdPattern = "jackpot_{0}";

        public string SceneId { get; private set; }

        public void PostConstruction(JackpotPanelItemParameters param)
        {
            SceneId = string.Format(SceneIdPattern, param.ItemId);
            StateId = JackpotConstants.JackpotProgressiveStateStartId + param.ItemId;
            WinAnimations = new List<GameComponent>();
        }
    }
}
