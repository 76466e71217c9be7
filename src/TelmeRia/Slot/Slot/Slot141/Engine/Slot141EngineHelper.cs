using System.Collections.Generic;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot141.Engine
{
	/// <summary>
	/// Represents the class that calculates a correct engine index and reel index depending on reels of the current machine response
	/// </summary>
	public class Slot141EngineHelper : Components.SlotComponent, IEngineHelper
	{
		protected virtual List<IGraphicsSlotParams> MultiEngineParams { get; set; }

		public override void Initialize()
		{
			MultiEngineParams = ((MultiEngineSlotParams) MachineEnvironment.SlotParams).Params;
		}

		/// <summary>
		/// Get a index of the engine by index of the reel
		/// </summary>
		public int GetEngineIndex(int reel)
		{
			var engineIndex = 0;
			foreach (var slotConfig in MultiEngineParams)
			{
				reel -= slotConfig.ReelCount;
				if (reel < 0)
					break;

				engineIndex++;
			}
			return engineIndex;
		}

		/// <summary>
		/// Get a index of reel in engine by index of the reel
		/// </summary>
		public int GetReelIndex(int reel)
		{
			foreach (var slotConfig in MultiEngineParams)
			{
				if(reel - slotConfig.ReelCount < 0)
					return reel % slotConfig.ReelCount;
				reel -= slotConfig.ReelCount;
			}
			return -1;
		}

		/// <inheritdoc />
		public int GetResponseReelIndex(int engineIndex, int reelIndex)
		{
			if (engineIndex == 0)
				return reelIndex;

			var index = 0;
			for (var i = 0; i < engineIndex; i++)
			{
				index += MultiEngineParams[i].ReelCount;
			}
			return index + reelIndex;
		}
	}
}
