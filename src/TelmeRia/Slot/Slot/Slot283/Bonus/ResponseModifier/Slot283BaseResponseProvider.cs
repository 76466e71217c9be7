/*
 * Base for the Slot283 response converters: subclasses supply ConvertObject and Map, and may call
 * AddExternalBonusGameMessageTo to attach an external bonus game feature to a spin response.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common;
using Slots.Common.API.Model.Machine.Features;
using Slots.Common.ExternalBonus;

namespace TelmeRia.Slot.Slot.Slot283.Bonus.ResponseModifier
{
    public abstract class Slot283BaseResponseProvider<TIn, TOut> : IProvider<TIn, TOut>
    {
        public abstract TOut ConvertObject(TIn obj);
        public abstract void Map(TIn source, TOut target);

        protected void AddExternalBonusGameMessageTo(SpinResponse response)
        {
            // Non-bonus responses pass unchanged; a bonus response gets one message keyed by
            // BonusNumber, holding a TonkyBonus game whose only UID is the Diamond icon id as
            // text.
            if (response.IsBonus)
            {
                response.Features.Add(new FeatureMessage()
                {
                    TriggerType = "EXTERNAL_BONUS_GAME",
                    TriggerId = response.BonusNumber,
                    Values = new List<object>() { new MachineExternalBonusGame() { GameType = ExternalBonusGameType.TonkyBonus.ToString(),GameUids = new List<string>(){((int)SpecialIcon.Diamond).ToString()} } }
                });
            }
        }
    }
}
