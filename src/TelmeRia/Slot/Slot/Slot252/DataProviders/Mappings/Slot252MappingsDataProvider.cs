/*
 * Builds a mapping object for each reel engine and groups them for the respin feature: the full
 * list, regular-respin and giant-respin subsets, lists keyed by mega-jackpot progressive id and by
 * zone id, and icon enumerators keyed by zone id. Engine-index lists are read from the config
 * switcher once in the constructor, but every group is wrapped in Lazy and built on first read.
 * Each engine subset is taken from AllReelEnginesMappings, so the first read of any group builds
 * the full list first. Building it queries the slot scene and slot params, so both must be ready
 * by then. The three jackpot mappings are built eagerly in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot252.IconEnumerator;
using TelmeRia.Slot.SlotCommon.Slot252;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot252.DataProviders.Mappings
{
	internal class Slot252MappingsDataProvider : ISlot252MappingsDataProvider
	{
		
		#region .ctor

        private readonly Slot252Config _slotConfig;
        private readonly IMultiReelEngine _multiReelEngine;
        private readonly IMultiEngineReelMapping _reelMapping;
        private readonly IMultiEngineIconEnumerators _iconEnumerators;
		private readonly IMultiEngineSlotParams _slotParams;
		private readonly ISlotSceneProvider _slotSceneProvider;

		#endregion

		public IReadOnlyList<Slot252ReelEngineMapping> AllReelEnginesMappings => _allReelEnginesMappings.Value;
		public IReadOnlyList<Slot252ReelEngineMapping> ReelEnginesMappings => _reelEnginesMappings.Value;
		public IReadOnlyList<Slot252ReelEngineMapping> ReelEnginesGiantMappings => _reelEnginesGiantMappings.Value;
		public IReadOnlyDictionary<int, IReadOnlyList<Slot252ReelEngineMapping>> ReelEnginesByJackpotMappings => _reelEnginesByJackpotMappings.Value;
		public IReadOnlyDictionary<int, IReadOnlyList<Slot252ReelEngineMapping>> ReelEnginesByZoneMappings => _reelEnginesByZoneMappings.Value;
		public IReadOnlyDictionary<int, IReadOnlyList<Slot252IconEnumerator>> IconEnumeratorByZoneMappings => _iconEnumeratorByZoneMappings.Value;

		public IReadOnlyList<Slot252JackpotMapping> JackpotMappings { get; }

		public Slot252MappingsDataProvider(Slot252Config slotConfig, 
            IMultiReelEngine multiReelEngine, 
            IMultiEngineReelMapping reelMapping, 
            IMultiEngineIconEnumerators iconEnumerators,
			IMultiEngineSlotParams slotParams,
			ISlotSceneProvider slotSceneProvider)
		{
			_slotConfig = slotConfig;
			_multiReelEngine = multiReelEngine;
			_reelMapping = reelMapping;
			_iconEnumerators = iconEnumerators;
			_slotParams = slotParams;
			_slotSceneProvider = slotSceneProvider;

            // These ids index into the full engine list, because the EngineIndex of each mapping
            // equals its position in ReelEngines.
            var respinEnginesIds = _slotConfig.Switcher.GetModeEngineIndexes(_slotConfig.Switcher.RespinSlotMode).ToList();
            // Except drops engines that also belong to the regular respin mode, so the two subsets
            // never share an engine. For example, respin indexes {0,1,2} and giant-mode indexes
            // {0,3} give a giant list of {3}.
            var respinGiantEnginesIds = _slotConfig.Switcher.GetModeEngineIndexes(_slotConfig.Switcher.RespinGiantReelSlotMode).Except(respinEnginesIds).ToList();

			// Nothing is built here. Each lambda runs on the first read of its property, and later
			// reads return the same cached list or dictionary.
			_allReelEnginesMappings = new Lazy<IReadOnlyList<Slot252ReelEngineMapping>>(()=>GetAllEngineMappings());
			_reelEnginesMappings = new Lazy<IReadOnlyList<Slot252ReelEngineMapping>>(() => GetEngineMappings(respinEnginesIds.ToList()));
			_reelEnginesGiantMappings = new Lazy<IReadOnlyList<Slot252ReelEngineMapping>>(() => GetEngineMappings(respinGiantEnginesIds.ToList()));
			_reelEnginesByJackpotMappings = new Lazy<IReadOnlyDictionary<int, IReadOnlyList<Slot252ReelEngineMapping>>>(() => GetJackpotEngineMappings());
			_reelEnginesByZoneMappings = new Lazy<IReadOnlyDictionary<int, IReadOnlyList<Slot252ReelEngineMapping>>>(() => GetZoneEngineMappings());
			_iconEnumeratorByZoneMappings = new Lazy<IReadOnlyDictionary<int, IReadOnlyList<Slot252IconEnumerator>>>(() => GetIconEnumeratorMappings());

			// There are three entries, in the order mini, minor, major. Only Item1 of each config
			// tuple is used for the regular range and for the giant range.
			JackpotMappings = new List<Slot252JackpotMapping>()
			{
				new Slot252JackpotMapping(
					jackpotStateName: "mini_jp", 
					regularJackpotIcons: _slotConfig.Respins.MiniJackpotIconIds.Item1,
					giantJackpotIcons: _slotConfig.Respins.GiantMiniJackpotIconIds.Item1),

				new Slot252JackpotMapping(
					jackpotStateName: "minor_jp", 
					regularJackpotIcons: _slotConfig.Respins.MinorJackpotIconIds.Item1,
					giantJackpotIcons: _slotConfig.Respins.GiantMinorJackpotIconIds.Item1),

				new Slot252JackpotMapping(
					jackpotStateName: "major_jp", 
					regularJackpotIcons: _slotConfig.Respins.MajorJackpotIconIds.Item1,
					giantJackpotIcons: _slotConfig.Respins.GiantMajorJackpotIconIds.Item1),
			};
		}

		private IReadOnlyList<ReelEngine> GetReelEngines(IList<int> indexes)
			=> _multiReelEngine.ReelEngines.GetItemsByIndex(indexes).ToList();

		/// <summary>
		/// The lambda index from Select becomes the EngineIndex, so mapping N always wraps
		/// ReelEngines[N] and uses slot params and reel mapping N.
		/// </summary>
		private IReadOnlyList<Slot252ReelEngineMapping> GetAllEngineMappings()
			=> _multiReelEngine.ReelEngines.Select((value, index) => CreateReelEngineMapping(index, value)).ToList();

		/// <summary>
		/// The indexes are passed to GetItemsByIndex over a copy of the full mapping list, so the
		/// subset holds the same mapping instances as AllReelEnginesMappings, not new ones.
		/// </summary>
		private IReadOnlyList<Slot252ReelEngineMapping> GetEngineMappings(IList<int> indexes)
			=> AllReelEnginesMappings.ToList().GetItemsByIndex(indexes).ToList();

		/// <summary>
		/// Builds one engine's mapping. It finds the engine's sticky-holder scene node and captures
		/// that engine's reel mapping for sub-view extraction.
		/// </summary>
		private Slot252ReelEngineMapping CreateReelEngineMapping(int engineIndex, ReelEngine engine)
		{
			var mappings = _reelMapping.ReelMappings;
			var replacementsNameFormat = _slotParams.Params[engineIndex].ResourceConvention.AnimIconHolderName;
			// The engine index fills the holder-name format. For example, a format "holder_{0}"
			// gives "holder_3" for engine 3.
			var sceneNodeName = string.Format(replacementsNameFormat, engineIndex);
			var animIconHolderNode = _slotSceneProvider.SlotScene.FindById<AbstractNode>(sceneNodeName);

			// The getter lambda captures the reel-mapping list and index and looks up
			// mappings[engineIndex] again on each call. The mapped view-reel indexes are the
			// IndexesMapping keys, kept in enumeration order.
			return new Slot252ReelEngineMapping(engineIndex, engine, viewReels => mappings[engineIndex].ExtractSubViewReels(viewReels), mappings[engineIndex].IndexesMapping.Select(x=>x.Key).ToList(), animIconHolderNode);
		}

		/// <summary>
		/// For each mega-jackpot progressive id in the respin config, collects the mappings of the
		/// engines listed for it. Dictionary.Add throws if the config yields the same key twice.
		/// </summary>
		private IReadOnlyDictionary<int, IReadOnlyList<Slot252ReelEngineMapping>> GetJackpotEngineMappings()
		{
			var result = new Dictionary<int, IReadOnlyList<Slot252ReelEngineMapping>>();

			foreach (var megaJackpotProgressiveByEngine in _slotConfig.Respins.EnginesByMegaJackpotProgressiveId)
			{
				var megaJackpotProgressiveId = megaJackpotProgressiveByEngine.Key;
				var enginesMapping = AllReelEnginesMappings.ToList().GetItemsByIndex(megaJackpotProgressiveByEngine.Value).ToList();
				result.Add(megaJackpotProgressiveId, enginesMapping);
			}

			return result;
		}

		/// <summary>
		/// Same grouping as the jackpot version, but keyed by zone id from EnginesByZoneId.
		/// </summary>
		private IReadOnlyDictionary<int, IReadOnlyList<Slot252ReelEngineMapping>> GetZoneEngineMappings()
		{
			var result = new Dictionary<int, IReadOnlyList<Slot252ReelEngineMapping>>();

			foreach (var megaJackpotProgressiveByEngine in _slotConfig.Respins.EnginesByZoneId)
			{
				var zoneId = megaJackpotProgressiveByEngine.Key;
				var enginesMapping = AllReelEnginesMappings.ToList().GetItemsByIndex(megaJackpotProgressiveByEngine.Value).ToList();
				result.Add(zoneId, enginesMapping);
			}

			return result;
		}

		/// <summary>
		/// Uses the same zone engine indexes as GetZoneEngineMappings, so icon enumerators and reel
		/// engines must share one index order.
		/// </summary>
		private IReadOnlyDictionary<int, IReadOnlyList<Slot252IconEnumerator>> GetIconEnumeratorMappings()
		{
			var result = new Dictionary<int, IReadOnlyList<Slot252IconEnumerator>>();

			foreach (var megaJackpotProgressiveByEngine in _slotConfig.Respins.EnginesByZoneId)
			{
				var zoneId = megaJackpotProgressiveByEngine.Key;
				// Cast is evaluated by ToList, so any enumerator that is not a
				// Slot252IconEnumerator throws InvalidCastException on the first read of
				// IconEnumeratorByZoneMappings.
				var iconEnumerators = _iconEnumerators.IconEnumerators.Cast<Slot252IconEnumerator>().ToList().GetItemsByIndex(megaJackpotProgressiveByEngine.Value).ToList();
				result.Add(zoneId, iconEnumerators);
			}

			return result;
		}

		#region Holders

		private readonly Lazy<IReadOnlyList<Slot252ReelEngineMapping>> _allReelEnginesMappings;
		private readonly Lazy<IReadOnlyList<Slot252ReelEngineMapping>> _reelEnginesMappings;
		private readonly Lazy<IReadOnlyList<Slot252ReelEngineMapping>> _reelEnginesGiantMappings;
		private readonly Lazy<IReadOnlyDictionary<int, IReadOnlyList<Slot252ReelEngineMapping>>> _reelEnginesByJackpotMappings;
		private readonly Lazy<IReadOnlyDictionary<int, IReadOnlyList<Slot252ReelEngineMapping>>> _reelEnginesByZoneMappings;
		private readonly Lazy<IReadOnlyDictionary<int, IReadOnlyList<Slot252IconEnumerator>>> _iconEnumeratorByZoneMappings;

		#endregion

	}
}
