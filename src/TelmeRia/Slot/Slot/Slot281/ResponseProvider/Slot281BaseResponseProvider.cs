/*
 * Shared base for the slot's response converters: subclasses supply ConvertObject and Map, and can
 * call AddExternalBonusGameMessageTo to append an EXTERNAL_BONUS_GAME feature to a converted spin
 * response.
 */
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine.Features;
using Slots.Common.ExternalBonus;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot281.ResponseProvider
{
	public abstract class Slot281BaseResponseProvider<TIn, TOut> : IProvider<TIn, TOut>, IProvider
	{
		public abstract TOut ConvertObject(TIn obj);

		public abstract void Map(TIn source, TOut target);

		protected void AddExternalBonusGameMessageTo(SpinResponse response)
		{
			// A response that is not a bonus is left unchanged; a bonus one gets its bonus number
			// as the trigger id and its bonus room as the only game uid.
			if (response.IsBonus)
			{
				response.Features.Add(new FeatureMessage
				{
					TriggerType = "EXTERNAL_BONUS_GAME",
					TriggerId = response.BonusNumber,
					Values = new List<object>
					{
						new MachineExternalBonusGame
						{
							GameType = ExternalBonusGameType.NightClubBonus.String(),
							GameUids = new List<string>
							{
								response.BonusRoom.ToString()
							}
						}
					}
				});
			}
		}
	}
}
