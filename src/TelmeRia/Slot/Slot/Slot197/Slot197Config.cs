/*
 * Holds the game's tunable integers and its autoplay settings. Load fills each one from JSON and
 * falls back to the default given in the call whenever a key is absent. Until Load runs, the
 * integers are zero and AutoPlayGame holds a fresh default config.
 */
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.Slot.Slot197.Minigame;
using TelmeRia.Slot.Slot.Slot197.Scoops;
using Newtonsoft.Json.Linq;
using TelmeRia.Shared.Slot.Config;

namespace TelmeRia.Slot.Slot.Slot197
{
	public class Slot197Config : ICustomGameConfig
	{
		public IAutoPlayGameConfig AutoPlayGame { get; private set; } = new Slot197AutoPlayGameConfig();

		public int LuckyProbability { get; set; }

		public int PrizeAnimDuration { get; set; }

		public int PrizeMoveDuration { get; set; }

		public int IconFallDuration { get; set; }

		public int ScoopsPrepareAnimDuration { get; set; }

		public int ScoopsWinAnimationDuration { get; set; }

		public void Load(JObject json)
		{
			LuckyProbability = JsonUtils.ReadInt(json, "luckyProbability", 65);
			PrizeAnimDuration = JsonUtils.ReadInt(json, "prizeAnimDuration", 1000);
			PrizeMoveDuration = JsonUtils.ReadInt(json, "prizeMoveDuration", 500);
			IconFallDuration = JsonUtils.ReadInt(json, "iconFallDuration", 500);
			ScoopsPrepareAnimDuration = JsonUtils.ReadInt(json, "scoopsPrepareAnimDuration", 2500);
			ScoopsWinAnimationDuration = JsonUtils.ReadInt(json, "scoopsWinAnimationDuration", 750);
			// The factory supplies a new default autoplay config when "autoPlayGame" is missing.
			AutoPlayGame = JsonUtils.ReadObject(json, "autoPlayGame", () => new Slot197AutoPlayGameConfig());
		}
	}
}
