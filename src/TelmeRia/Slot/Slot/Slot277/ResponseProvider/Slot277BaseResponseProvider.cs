/*
 * A base class for the Slot277 response converters that adds an external bonus game feature to
 * bonus spin responses. Subclasses convert the response and then call
 * AddExternalBonusGameMessageTo on it. The bonus room number sets the game type, and the same
 * number, as text, is the single game uid.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine.Features;
using Slots.Common.ExternalBonus;

namespace TelmeRia.Slot.Slot.Slot277.ResponseProvider
{
    public abstract class Slot277BaseResponseProvider<TIn, TOut> : IProvider<TIn, TOut>
    {
        /// <summary>
        /// The bonus room numbers GetBonusGameType accepts: 21 for super, 20 for jackpot and 0 for
        /// free spins.
        /// </summary>
        private const int SuperBonusRoom = 21;
        private const int JackpotBonusRoom = 20;
        private const int FreeSpinsBonusRoom = 0;

        public abstract TOut ConvertObject(TIn obj);

        public abstract void Map(TIn source, TOut target);

        protected void AddExternalBonusGameMessageTo(SpinResponse response)
        {
            // Responses that are not bonuses are left unchanged.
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
                            // For example, BonusRoom 20 gives the JackPot type string and the uid
                            // "20".
                            GameType = GetBonusGameType(response.BonusRoom).String(),
                            GameUids = new List<string> { response.BonusRoom.ToString() }
                        }
                    }
                });
            }
        }

        private ExternalBonusGameType GetBonusGameType(int bonusRoom)
        {
            switch (bonusRoom)
            {
                case JackpotBonusRoom:
                    return ExternalBonusGameType.JackPot;

                case FreeSpinsBonusRoom:
                    return ExternalBonusGameType.Free;

                case SuperBonusRoom:
                    return ExternalBonusGameType.Super;

                default:
                    // Any other room throws, so converting a bonus response with an unknown room
                    // fails.
                    throw new System.NotSupportedException();
            }
        }
    }
}
