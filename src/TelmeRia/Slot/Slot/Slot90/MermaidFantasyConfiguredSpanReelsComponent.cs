/*
 * Loads the regular spin reel strips, falling back to the static config when the regular config
 * has none, turns them from per-reel strips into per-row lists, and hands them to the icon
 * enumerator during environment processing.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot90
{
    class MermaidFantasyConfiguredSpanReelsComponent : EnvironmentComponent
    {
        private IGameConfig _gameConfig;
        public List<List<int>> RegularSpinReels { get; private set; }

        public override void Load(LoadContext context)
        {
            _gameConfig = context.ReelsGame.GameConfig;
            RegularSpinReels = TransformSpanReels(_gameConfig.RegularSpinConfig.SpinedReels ?? _gameConfig.StaticConfig.SpinedReels);
        }

        public override void ProcessEnvironment()
        {
            MachineEnvironment.IconEnumerator.SetSpinedReels(RegularSpinReels);
        }

        /// <summary>
        /// Transposes the strips, cut to the shortest one: {{a,b,c},{d,e}} gives {{a,d},{b,e}}.
        /// Positions beyond the shortest strip are dropped.
        /// </summary>
        private static List<List<int>> TransformSpanReels(int[][] reels)
        {
            var res = new List<List<int>>();
            int minReelSize = reels.Min(x => x.Length);
            for (int i = 0; i < minReelSize; i++)
            {
                res.Add(reels.Select(x => x[i]).ToList());
            }
            return res;
        }
    }
}
