/*
 * Maps wheel prizes to display state ids, prize items, jackpot tier indices and random-feature
 * types. Jackpot prizes are resolved by value: 25, 50 and 250 become "minor", "major" and "grand",
 * or indices 0, 1 and 2, and any other jackpot value throws. GetStateFromPrize and
 * GetFeatureTypeForWheelPrize check the Mystery flag before the prize type and fall back to
 * mystery for unknown types. GetItemValueFromPrize ignores the Mystery flag and throws on an
 * unknown type.
 */
namespace TelmeRia.Slot.Slot.Slot197
{
    using System;
    using Minigame;
    using Slots.Common.API.Model.Machine;

    internal class Slot197PrizeStateHelper : IPrizeStateHelper
    {
        private const int MinorJackpotValue = 25;

        private const int MajorJackpotValue = 50;

        private const int GrandJackpotValue = 250;

        private const string MinorJackpotStateId = "minor";

        private const string MajorJackpotStateId = "major";

        private const string GrandJackpotStateId = "grand";
        public string CoinsStateId => "coins";

        public string MysteryStateId => "mystery";

        public string FreeSpinsStateId => "freespins";

        public Slot197PrizeItem GetItemValueFromPrize(WheelPrize prize)
        {
            // The cast drops any fractional part, so a prize value of 25.7 is treated as 25 both
            // for jackpot lookup and for the returned item.
            var value = (int)prize.Value;         
            string state;
            switch (prize.Type)
            {
                case PrizeType.Jackpot:
                    // A jackpot whose truncated value is not one of the three tiers makes
                    // GetJackpotState throw, so the item is never built.
                    state = GetJackpotState(value);
                    break;
                case PrizeType.FreeGames:
                    state = FreeSpinsStateId;
                    break;
                case PrizeType.Coins:
                    state = CoinsStateId;
                    break;
                default:
                    throw new InvalidOperationException($"Incorrect prize type: {prize.Type}!");
            }

            return new Slot197PrizeItem(state, value);
        }

        public string GetStateFromPrize(WheelPrize prize)
        {
            var value = (int)prize.Value;

            // The Mystery flag wins over the type, so a mystery jackpot prize returns "mystery"
            // without its value being checked against the tiers.
            if (prize.Mystery)
            {
                return MysteryStateId;
            }

            switch (prize.Type)
            {
                case PrizeType.Jackpot:
                    return GetJackpotState(value);
                case PrizeType.FreeGames:
                    return FreeSpinsStateId;
                case PrizeType.Coins:
                    return CoinsStateId;
                default:
                    return MysteryStateId;
            }
        }

        /// <summary>
        /// The double is compared with the int constants as numbers, so 50.0 gives "major", while
        /// 50.5 or 0 reach the default branch and throw.
        /// </summary>
        public string GetJackpotState(double value)
        {
            switch (value)
            {
                case MinorJackpotValue:
                    return MinorJackpotStateId;
                case MajorJackpotValue:
                    return MajorJackpotStateId;
                case GrandJackpotValue:
                    return GrandJackpotStateId;
                default:
                    throw new InvalidOperationException($"Incorrect jackpot value: {value}!");
            }
        }

        /// <summary>
        /// The indices rise with the tier value, from minor through major to grand. An unlisted
        /// value throws, just as in GetJackpotState.
        /// </summary>
        public int GetJackpotIdByValue(double value)
        {
            switch (value)
            {
                case MinorJackpotValue:
                    return 0;
                case MajorJackpotValue:
                    return 1;
                case GrandJackpotValue:
                    return 2;
                default:
                    throw new InvalidOperationException($"Incorrect jackpot value: {value}!");
            }
        }

        public RandomFeatureType GetFeatureTypeForWheelPrize(WheelPrize prize)
        {
            if (prize.Mystery)
            {
                return RandomFeatureType.Mystery;
            }

            switch (prize.Type)
            {
                case PrizeType.Coins:
                    return RandomFeatureType.Coins;
                case PrizeType.Jackpot:
                    return RandomFeatureType.JackpotPopup;
                case PrizeType.FreeGames:
                    return RandomFeatureType.FreeGames;
                default:
                    return RandomFeatureType.Mystery;
            }
        }
    }
}
