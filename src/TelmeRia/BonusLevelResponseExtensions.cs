/*
 * Extension methods that read a bonus-level server response: typed lookups into its
 * additionalValues dictionary, the bonus state, the last icon, big and mega win checks, and the
 * firing of a win popup. GetBonusState, IsLast, GetNewLevelChoice and GetRestoredIcons are all
 * built on the two additional-value lookups. ProcessBigMegaWinAsync combines IsBigWin and
 * IsMegaWin with the event aggregator and returns a task taken from the Awaiter it sends out.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events.ExtraWinEvents;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TelmeRia
{
    public static class BonusLevelResponseExtensions
    {
        /// <summary>
        /// Returns defaultValue when the response, its dictionary or the key is missing; otherwise
        /// the stored value is cast straight to T, so a stored value whose runtime type does not
        /// convert to T throws instead of yielding the default.
        /// </summary>
        public static T GetAdditionalValue<T>(this BonusLevelResponse source, string valueKey, T defaultValue = default(T))
        {
            return source != null && source.additionalValues != null && source.additionalValues.TryGetValue(valueKey, out var value) ? ((T)value) : defaultValue;
        }

        /// <summary>
        /// Returns null when the response, dictionary or key is missing, or the stored value is
        /// null; otherwise the value is walked as a non-generic IEnumerable and each element is
        /// cast to T, e.g. stored boxed ints 3 and 5 become a new List&lt;int&gt; { 3, 5 }.
        /// </summary>
        public static List<T> GetAdditionalValueList<T>(this BonusLevelResponse source, string valueKey)
        {
            return (source == null || source.additionalValues == null || !source.additionalValues.TryGetValue(valueKey, out var value) || value == null) ? null : ((System.Collections.IEnumerable)value).Cast<T>().ToList();
        }

        /// <summary>
        /// Order matters: the restored flag is checked first, so a restored game reports Restored
        /// whatever bonusState holds; a null or empty bonusState counts as Open, "OPEN" gives Open,
        /// and any other string, e.g. "CLOSED", gives Closed.
        /// </summary>
        public static BonusState GetBonusState(this BonusLevelResponse source)
        {
            if (source.GetAdditionalValue("IS_BONUS_GAME_RESTORED", defaultValue: false))
            {
                return BonusState.Restored;
            }
            if (string.IsNullOrEmpty(source.bonusState))
            {
                return BonusState.Open;
            }
            if (!(source.bonusState == "OPEN"))
            {
                return BonusState.Closed;
            }
            return BonusState.Open;
        }

        /// <summary>
        /// Идентификация иконки с каких-либо выигрышем.
        /// </summary>
        public static int GetLastWinIdFromIcons(this BonusLevelResponse response)
        {
            // Three outcomes: -1 when icons is null, 0 when it is empty, otherwise the last
            // element as an int.
            if (response.icons == null)
            {
                return -1;
            }

            var iconsCount = response.icons.Count; /* Кол-во иконок в массиве icons. */
            // Example: icons [4, 7, 2] gives count 3, so index 2 is read and the result is 2.
            return iconsCount == 0 ? 0 : (int)response.icons[iconsCount - 1];
        }

        /// <summary>
        /// Just selects the first message matching the predicate
        /// </summary>
        public static T GetPrizeMessage<T>(this BonusLevelResponse<T> response, System.Func<T, bool> predicate)
            where T : IBonusPrizeMessage
        {
            // Enumerable.First throws InvalidOperationException when no message matches the
            // predicate, so callers need a match to exist.
            return response.bonusPrizeMessages.First(predicate);
        }

        public static bool IsLast(this BonusLevelResponse response)
        {
            // Only Closed counts as last, so a restored bonus is never last here even if its
            // bonusState would say it is closed.
            return GetBonusState(response) == BonusState.Closed;
        }

        /// <summary>
        /// Достает из ответа выбор игрока. Только для бонусов с выбором.
        /// </summary>
        public static IList<int> GetNewLevelChoice(this BonusLevelResponse response)
        {
            // The key string must match the server's spelling exactly; for bonuses without a
            // choice the key is absent and the result is null.
            return GetAdditionalValueList<int>(response, "USER_CHOISE_IN_NEW_LEWEL");
        }

        /// <summary>
        ///     Возвращает список восстановленных иконок в случае, если игра была восстановлена.
        ///     В противном случае возвращается null.
        /// </summary>
        /// <returns>Являет собой список значений иконок бонус игры</returns>
        public static IList<int> GetRestoredIcons(this BonusLevelResponse response)
        {
            return GetAdditionalValueList<int>(response, "RESTORE_ICONS");
        }

        public static bool IsBigWin(this BonusLevelResponse response)
        {
            // winType is parsed into ExtraWinType with None passed as the fallback value.
            return ExtraWinHelper.IsBigWin(response.winType.ParseValuedEnum(ExtraWinType.None));
        }

        public static bool IsMegaWin(this BonusLevelResponse response)
        {
            return ExtraWinHelper.IsMegaWin(response.winType.ParseValuedEnum(ExtraWinType.None));
        }

        public static Task ProcessBigMegaWinAsync(this BonusLevelResponse response, IEventAggregator eventAggregator)
        {
            /* Выполняем дополнительное событие вызова попапа мегавина или бигвина. */
            if (response == null || (!response.IsBigWin() && !response.IsMegaWin()))
            {
                return Task.CompletedTask;
            }

            var awaiter = new Awaiter();
            // If both checks were true, the big win message is chosen over the mega win one.
            object winMessage = response.IsBigWin()
                ? new BigWin(awaiter)
                : (object)new MegaWin(awaiter);


            awaiter.AddRef();
            eventAggregator.SendMessage<PopupIsOpened>();
            eventAggregator.SendMessage(winMessage);

            // The returned task belongs to the same awaiter that travels inside the win message,
            // so its completion is left to whatever handles that message; PopupIsOpened is sent
            // before the win message itself.
            return awaiter.Task;
        }
    }
}
