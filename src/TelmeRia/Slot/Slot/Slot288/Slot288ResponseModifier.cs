/*
 * Adjusts a spin response's reels before it is used. When the free-spins retrigger condition
 * holds, one configured icon id is replaced by another in the main view reels and in every
 * sub-view reel set from the multi-engine holder. When respins begin, each cell holding the
 * respins empty icon is filled with an icon drawn at random from the fallen-icons configuration.
 */
using Monosyne.Ext.Utils;
using TelmeRia.Core;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot245.FallenIcons;
using TelmeRia.Slot.Slot.Slot288.Config;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot288
{
	public class Slot288ResponseModifier : IResponseModifier<SpinResponse>
	{
		private readonly ResponseFuncCondition<SpinResponse> _isFreeSpinsReTrigger;
		private readonly IsReSpinsStart<SpinResponse> _isBeginsRespins = new IsReSpinsStart<SpinResponse>();

		private readonly IMultiEngineResponseHolder _responseHolder;
		private readonly Slot288FreeSpinsConfig _freeSpinsConfig;
		private readonly Slot288RespinsConfig _respinsConfig;
		private readonly ISlot245FallenIconsConfig _fallenIconsConfig;
		/// <summary>
		/// Built once in the constructor by flattening every entry of FallenIconsStateIds. An id
		/// listed under several keys appears several times and is drawn more often.
		/// </summary>
		private IList<int> _icons;

		public Slot288ResponseModifier(IMultiEngineResponseHolder responseHolder, IConditionProvider conditionProvider,
			Slot288FreeSpinsConfig freeSpinsConfig, Slot288RespinsConfig respinsConfig, ISlot245FallenIconsConfig fallenIconsConfig)
		{
			_responseHolder = responseHolder;
			_freeSpinsConfig = freeSpinsConfig;
			_respinsConfig = respinsConfig;
			_fallenIconsConfig = fallenIconsConfig;
			_icons = _fallenIconsConfig.FallenIconsStateIds.Values.SelectMany(i => i).ToList();
			// The retrigger condition is fetched by name, while the respins-start check is
			// constructed directly.
			_isFreeSpinsReTrigger = conditionProvider.GetCondition<ResponseFuncCondition<SpinResponse>>("IsFreeSpinsReTrigger");
		}

		public void Modify(SpinResponse current, SpinResponse previous)
		{
			// The sub-view reels are read from the holder on every call, not cached.
			var subviews = _responseHolder.SubViewReels;

			if (_isFreeSpinsReTrigger.IsSatisfied(current, previous))
			{
				current.ViewReels.ReplaceIcons(_freeSpinsConfig.IconToReplace, _freeSpinsConfig.IconForWhichReplace);
				// The same swap is applied to the sub-views so they match the main reels.
				ReplaceMultiEngineIcons(subviews, _freeSpinsConfig.IconToReplace, _freeSpinsConfig.IconForWhichReplace);
			}

			if (_isBeginsRespins.IsSatisfied(current, previous))
			{
				// Each matching position is filled independently, so two empty cells can receive
				// different icons.
				var iconIndices = current.ViewReels.Find(_respinsConfig.EmptyIconId);

				foreach (var index in iconIndices)
				{
					var icon = _icons.RandomElement();
					// Indexed as reel first, then line.
					current.ViewReels[index.Reel][index.Line] = icon;
				}
			}
		}

		private void ReplaceMultiEngineIcons(List<List<int>>[] viewReels, int iconToReplace, int iconForWhichReplace)
		{
			foreach (var subview in viewReels)
			{
				subview.ReplaceIcons(iconToReplace, iconForWhichReplace);
			}
		}
	}
}
