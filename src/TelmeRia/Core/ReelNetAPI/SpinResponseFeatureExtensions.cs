using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Slots.Common.API.Model.Machine;
using Slots.Common.API.Model.Machine.Features;
using Slots.Common.API.Model.Machine.Jackpot;
using TelmeRia.Shared.Slot.Components.FallenIcons;

namespace TelmeRia.Core.ReelNetAPI
{
    /// <summary>
    /// Reads the features a spin response carries by their trigger type, such as "WIN_MULTIPLIER"
    /// or "AVERAGE_BET", and the common ones by name: GetXFeature reads the "X_FEATURE" values.
    /// </summary>
    public static class SpinResponseFeatureExtensions
    {
        public const string AverageBetTriggerType = "AVERAGE_BET";
        public const string AdditionalItemsTriggerType = "ADDITIONAL_ITEMS";
        public const string MultiplierTriggerType = "WIN_MULTIPLIER";
        public const string BookTriggerType = "BOOK_FEATURE";
        public const string DenominationTriggerType = "DENOMINATION_FEATURE";
        public const string CurrencyBalanceTriggerType = "CURRENCY_BALANCE_FEATURE";
        public const string ProgressTriggerType = "PROGRESS_FEATURE";
        public const string WheelTriggerType = "WHEEL_FEATURE";
        public const string NextGameZoneTriggerType = "NEXT_GAME_ZONE_FEATURE";
        public const string LockItLinkTriggerType = "LOCK_IT_LINK";
        public const string SpreadIconsTriggerType = "SPREAD_ICONS_FEATURE";
        public const string RandomFeatureTriggerType = "RANDOM_FEATURE";
        public const string FeatureBetTriggerType = "FEATURE_BET_FEATURE";
        public const string TotalBetMultiplierTriggerType = "TOTAL_BET_MULTIPLIER_FEATURE";
        public const string CollectedWatermarksAmountTriggerType = "COLLECTED_WATERMARKS_AMOUNT";
        public const string JackpotWinTriggerType = "JACKPOT_WIN";
        public const string GameZoneWinIndexTriggerType = "GAME_ZONE_WIN_INDEX_FEATURE";
        public const string MonopolyTriggerType = "MONOPOLY_FEATURE";
        public const string QuestTriggerType = "QUEST_FEATURE";
        public const string MultiWheelTriggerType = "MULTI_WHEEL_FEATURE";
        public const string ReelAnticipationTriggerType = "REEL_ANTICIPATION_FEATURE";
        public const string JackpotTriggerType = "JACKPOT_FEATURE";
        public const string FallenIconsTriggerType = "FALLEN_ICONS_FEATURE";

        /// <summary>
        /// The average bet a line of the spin played at (free spins played at the average of the
        /// bets that won them): the first "AVERAGE_BET" value, or 0 when the spin has none.
        /// </summary>
        public static double GetAverageBet(this SpinResponse response)
        {
            var averageBet = response.GetAverageBetFeature().FirstOrDefault();
            return averageBet?.AverageBet ?? 0;
        }

        public static IList<AverageBetItem> GetAverageBetFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<AverageBetItem>(AverageBetTriggerType);
        }

        /// <summary>
        /// The "ADDITIONAL_ITEMS" value at that index (the gems the player holds come first), 0 when
        /// the spin has none there.
        /// </summary>
        public static int GetAdditionalItemsFeature(this SpinResponse response, int index = 0)
        {
            return response.GetFeatureValues<int>(AdditionalItemsTriggerType).ElementAtOrDefault(index);
        }

        /// <summary>
        /// The multipliers the spin offered, the one it gave marked Won.
        /// </summary>
        public static IList<MultiplierMessageItem> GetMultiplierFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<MultiplierMessageItem>(MultiplierTriggerType);
        }

        public static MultiplierMessageItem GetWonMultiplierFeature(this SpinResponse response)
        {
            return response.GetMultiplierFeature().First(x => x.Won);
        }

        /// <summary>
        /// The book of the machine, or null when the spin has none.
        /// </summary>
        public static BookItem GetBookFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<BookItem>(BookTriggerType).FirstOrDefault();
        }

        /// <summary>
        /// The page of the book the machine shows now (its currentPage), or null when the spin has no book or
        /// the book no such page.
        /// </summary>
        public static BookPage GetBookFeatureCurrentPage(this SpinResponse response)
        {
            var book = response.GetBookFeature();
            return book?.pages?.ElementAtOrDefault(book.currentPage);
        }

        /// <summary>
        /// The bet ids of the denominations, lowest first.
        /// </summary>
        public static IList<int> GetDenominationFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<int>(DenominationTriggerType);
        }

        /// <summary>
        /// The zone the machine goes to after this spin, or the given zone when the spin names none.
        /// </summary>
        public static int GetNextGameZoneFeature(this SpinResponse response, int defaultZone = 0)
        {
            return response.GetFeatureValues<int>(NextGameZoneTriggerType).DefaultIfEmpty(defaultZone).First();
        }

        /// <summary>
        /// The linked stacks on the reels, each with its positions and reward.
        /// </summary>
        public static IList<LockItLinkStackItem> GetLockItLink(this SpinResponse response)
        {
            return response.GetFeatureValues<LockItLinkStackItem>(LockItLinkTriggerType);
        }

        public static IList<SpreadIconsItem> GetSpreadIconsFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<SpreadIconsItem>(SpreadIconsTriggerType);
        }

        /// <summary>
        /// The random features the spin gave, in the order they play.
        /// </summary>
        public static IList<RandomFeatureType> GetRandomFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<RandomFeatureType>(RandomFeatureTriggerType);
        }

        public static IList<Currency> GetCurrencyBalanceFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<Currency>(CurrencyBalanceTriggerType);
        }

        /// <summary>
        /// The progress of each bet id (and feature bet) the machine keeps.
        /// </summary>
        public static IList<ProgressItem> GetProgressFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<ProgressItem>(ProgressTriggerType);
        }

        /// <summary>
        /// The wheel's prizes in wheel order, the ones the spin gave marked Won.
        /// </summary>
        public static IList<WheelPrize> GetWheelFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<WheelPrize>(WheelTriggerType);
        }

        /// <summary>
        /// The feature bets the machine offers (bet id, multiplier value, reels it opens), the chosen one marked
        /// Active.
        /// </summary>
        public static IList<FeatureBetMultiplierItem> GetFeatureBetFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<FeatureBetMultiplierItem>(FeatureBetTriggerType);
        }

        /// <summary>
        /// The total bet the feature's win is counted on, with the multiplier the spin reached.
        /// </summary>
        public static IList<TotalBetMultiplierItem> GetTotalBetMultiplierFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<TotalBetMultiplierItem>(TotalBetMultiplierTriggerType);
        }

        /// <summary>
        /// How many watermarks the player has collected so far (the first value).
        /// </summary>
        public static IList<int> GetCollectedWatermarksAmount(this SpinResponse response)
        {
            return response.GetFeatureValues<int>(CollectedWatermarksAmountTriggerType);
        }

        /// <summary>
        /// The jackpots the spin won ("JACKPOT_WIN"), each with the multiplier it was won with; empty
        /// when the spin won none.
        /// </summary>
        public static IList<JackpotWinItemMessage> GetJackpotWinFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<JackpotWinItemMessage>(JackpotWinTriggerType);
        }

        /// <summary>
        /// The game zone (Slot280's slot) that won the spin's feature, or null when the spin names none.
        /// </summary>
        public static GameZoneWinIndexItem GetGameZoneWinIndexFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<GameZoneWinIndexItem>(GameZoneWinIndexTriggerType).FirstOrDefault();
        }

        /// <summary>
        /// The board state of the machine, or null when the spin has none.
        /// </summary>
        public static MonopolyItem GetMonopolyFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<MonopolyItem>(MonopolyTriggerType).FirstOrDefault();
        }

        public static IList<QuestInfoResponse> GetQuestFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<QuestInfoResponse>(QuestTriggerType);
        }

        /// <summary>
        /// Per reel, the prize sets of its wheel (one for each bet and mode).
        /// </summary>
        public static IList<IList<WheelPrizes>> GetMultiWheelFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<IList<WheelPrizes>>(MultiWheelTriggerType);
        }

        public static IList<ReelAnticipationInfo> GetReelAnticipationFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<ReelAnticipationInfo>(ReelAnticipationTriggerType);
        }

        /// <summary>
        /// The machine's jackpots and jackpot multipliers, or null when the spin has none.
        /// </summary>
        public static JackpotFeatureMessage GetJackpotFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<JackpotFeatureMessage>(JackpotTriggerType).FirstOrDefault();
        }

        /// <summary>
        /// The spin's falls in order, each with its removed and moved icons.
        /// </summary>
        public static IList<FallenIconsItemModel> GetFallenIconsFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<FallenIconsItemMessage>(FallenIconsTriggerType)
                .Select(message =>
                {
                    var model = new FallenIconsItemModel(message.ViewReels, message.RemovedIcons);
                    foreach (var movement in message.MovedIcons)
                    {
                        model.AddMovement(movement.Key, movement.Value);
                    }
                    return model;
                })
                .ToList();
        }

        public static bool IsFeatureExists(this SpinResponse response, string triggerType)
        {
            return response.Features != null && response.Features.Any(f => f.TriggerType == triggerType);
        }

        /// <summary>
        /// The spin's first feature of that trigger type; false (and null) when it has none.
        /// </summary>
        public static bool TryGetFeature(this SpinResponse response, string triggerType, out FeatureMessage feature)
        {
            feature = response.Features?.FirstOrDefault(f => f.TriggerType == triggerType);
            return feature != null;
        }

        /// <summary>
        /// The values of every feature of the trigger type, in response order, each read as T; empty
        /// when the response has no such feature. Values the server sent as objects are read by
        /// their field names.
        /// </summary>
        public static IList<T> GetFeatureValues<T>(this SpinResponse response, string triggerType)
        {
            if (response.Features == null)
            {
                return new List<T>();
            }

            return response.Features
                .Where(f => f.TriggerType == triggerType && f.Values != null)
                .SelectMany(f => f.Values)
                .Select(ToValue<T>)
                .ToList();
        }

        /// <summary>
        /// Reads a value only from a response that has the feature; otherwise the value is the
        /// default and the result false.
        /// </summary>
        public static bool TryGetFeatureValue<T>(this SpinResponse response, string triggerType, Func<SpinResponse, T> read, out T value)
        {
            if (!response.IsFeatureExists(triggerType))
            {
                value = default(T);
                return false;
            }

            value = read(response);
            return true;
        }

        private static T ToValue<T>(object value)
        {
            if (value is T typed)
            {
                return typed;
            }

            return value == null ? default(T) : JToken.FromObject(value).ToObject<T>();
        }
    }
}
