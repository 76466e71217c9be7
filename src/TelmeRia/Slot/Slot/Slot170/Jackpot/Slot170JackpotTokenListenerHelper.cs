/*
 * Reads a social jackpot token prize from a spin's features and resolves it in two awaited event
 * round trips. The first turns the token string into a prize, and the second maps the prize to a
 * jackpot index. The prize is kept for JackpotPrize, which truncates it to a whole number.
 */
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Common.Events;
using TelmeRia.Slot.Events.Jackpot;
using TelmeRia.Slot.SlotCommon.Slot166;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot170.Jackpot
{
    internal class Slot170JackpotTokenListenerHelper
    {
        private double _jackpotPrize;

        private const string SocialJackpotTokenTriggerType = "SOCIAL_JACKPOT_TOKEN";

        public long JackpotPrize => (long) _jackpotPrize;

        public async Task<bool> TrySaveJackpotPrizeAsync(SpinResponse current, IEventAggregator eventAggregator)
        {
            // With no matching feature, or a first value that is not a string, the saved prize is
            // reset to 0 and false is returned.
            if (!(current.Features?.FirstOrDefault(f => f.TriggerType == SocialJackpotTokenTriggerType)
                    ?.Values
                    ?.FirstOrDefault() is string tokenPrizeString))
            {
                _jackpotPrize = 0;
                return false;
            }

            var winEvent = new JackpotGetWinEvent(tokenPrizeString);
            // The first event goes out with SendMessageAsync and the second with SendMessage, but
            // both are awaited through their Task before their result is read.
            eventAggregator.SendMessageAsync(winEvent);
            await winEvent.Task;
            _jackpotPrize = winEvent.Prize;
            var indexEvent = new Slot166GetJackpotIndexEvent(_jackpotPrize);
            eventAggregator.SendMessage(indexEvent);
            await indexEvent.Task;
            // Only index 9 counts as a jackpot, and the non-short-circuit & also requires a
            // positive prize.
            var isJackpot = indexEvent.Index == 9;
            return _jackpotPrize > 0 & isJackpot;
        }
    }
}
