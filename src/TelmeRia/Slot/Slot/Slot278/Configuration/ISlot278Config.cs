/*
 * Declares the slot configuration, extending the landing icons config. It bundles nested configs
 * for anticipation, slot switching, progress, respins, cash icons, fake reels and jackpots, along
 * with slot sizes, engine indexes and icon id lists.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot270.Configs;

namespace TelmeRia.Slot.Slot.Slot278.Configuration
{
	public interface ISlot278Config : ILandingIconsConfig
	{
		/// <summary>
		/// Two anticipation configs appear here: this calculator config and a separate
		/// AnticipationConfiguration.
		/// </summary>
		AnticipationCalculatorConfig AnticipationCalculatorConfig { get; }
		Slot278SlotSwitcherConfig SlotSwitcherConfig { get; }
		Slot278ProgressConfig ProgressConfig { get; }
		Slot278RespinConfig RespinConfig { get; }
		Slot278CashIconsConfig CashIconsConfig { get; }
		AnticipationConfig AnticipationConfiguration { get; }
		Slot270FakeReelsConfig FakeReelsConfig { get; }
		Slot278JackpotConfig JackpotConfig { get; }

		IReadOnlyList<int> RegularEngineReelsHeight { get; }

		/// <summary>
		/// The regular and respin slot sizes are separate SizeDto values, so the two modes can
		/// differ in size.
		/// </summary>
		SizeDto RegularSlotSize { get; }

		SizeDto ReSpinSlotSize { get; }

		int RegularEngineIndex { get; }

		int SuperFreeSpinsModeId { get; }

		int RespinEngineIndex { get; }

		IList<int> FreeSpinsWildIconIds { get; }

		IList<int> ScatterIconIds { get; }

		IList<int> RegularIconIds { get; }

		IList<int> ScatterRespinIds { get; }

		int EmptyScatterIconId { get; }
	}
}
