/*
 * Holds the Slot253 game settings read from JSON, with built-in defaults for the jackpot masks and
 * the switcher settings. A caller runs Load with a JSON object, and the values it holds are
 * written over the instance's current values. Properties the JSON leaves out keep their current
 * values, so the lists without an initializer stay null.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot253.Jackpot;
using TelmeRia.Slot.Slot.Slot253.SlotSwitcher;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot253;

public class Slot253Config : ICustomGameConfig, ILandingIconsConfig, ICashIconConfig
{
	public int EmptyIconId { get; set; }

	public IList<int> RegularIconIds { get; set; }

	public IList<int> BigIconIds { get; set; }

	public IList<int> SmallIconIds { get; set; }

	public IList<int> DoubleIconIds { get; set; }

	public IList<int> CashIconIds { get; set; }

	public int RegularEngineIndex { get; set; }

	public IList<int> RespinEngineIds { get; set; }

	public IList<int> CoinsPositions { get; set; }

	public int JackpotsCount { get; set; }

	public int JackpotsWinDelay { get; set; }

	public int FlyWinDuration { get; set; }

	public int SeparateDuration { get; set; }

	/// <summary>
	/// Six default masks, one per jackpot id from 0 to 5, each with five reel flags. For example,
	/// jackpot 1 marks the middle three entries and jackpot 5 marks all five. This is a public
	/// field, but the serializer fills public fields too, so JSON can replace it.
	/// </summary>
	public IList<JackpotMask> JackpotMasks = new List<JackpotMask>
	{
		new JackpotMask
		{
			JackpotId = 0,
			ReelList = new List<bool> { true, true, true, false, false }
		},
		new JackpotMask
		{
			JackpotId = 1,
			ReelList = new List<bool> { false, true, true, true, false }
		},
		new JackpotMask
		{
			JackpotId = 2,
			ReelList = new List<bool> { false, false, true, true, true }
		},
		new JackpotMask
		{
			JackpotId = 3,
			ReelList = new List<bool> { true, true, true, true, false }
		},
		new JackpotMask
		{
			JackpotId = 4,
			ReelList = new List<bool> { false, true, true, true, true }
		},
		new JackpotMask
		{
			JackpotId = 5,
			ReelList = new List<bool> { true, true, true, true, true }
		}
	};

	public IDictionary<LandingIconType, IList<int>> LandingIcons { get; set; }

	/// <summary>
	/// Starts as a fresh instance, so callers can read RespinSlotMode without a null check even
	/// when the JSON has no switcher section.
	/// </summary>
	public Slot253SwitcherConfig SwitcherConfig { get; set; } = new Slot253SwitcherConfig();

	/// <summary>
	/// Sets what the JSON holds over the defaults above; a list given replaces the default list.
	/// </summary>
	public void Load(JObject json)
	{
		// Replace makes the serializer build a new list or object for each one the JSON gives.
		// With the default reuse behaviour, a JSON "JackpotMasks" array would be appended to the
		// six built-in masks and leave duplicate ids.
		using (var reader = json.CreateReader())
			new JsonSerializer { ObjectCreationHandling = ObjectCreationHandling.Replace }.Populate(reader, this);
	}

}
