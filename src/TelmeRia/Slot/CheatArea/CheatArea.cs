using Monosyne;
using Slots.Common;
using Slots.Common.Network.ApiRequests;
using TelmeRia.Slot.SlotCommon.Slot49;

namespace TelmeRia.Slot.CheatArea
{
    /// <summary>
    /// The touch area over the reels: reelCount columns one symbol wide and as tall as the slot. A swipe on it
    /// asks for a spin; a long touch opens the custom cheats and publishes the custom cheat as the one the next
    /// spin request sends (the layout the panel leaves in the session).
    /// </summary>
    public class CheatArea : AbstractCheatArea
    {
        private readonly IEventAggregator _eventAggregator;

        public CheatArea(Game game, Size symbolColumnSize, int reelCount, IEventAggregator eventAggregator) : base(game)
        {
            _eventAggregator = eventAggregator;
            TouchableArea = new Rectangle(0, 0, symbolColumnSize.Width * reelCount, symbolColumnSize.Height);
            IsTouchable = true;
            EventFilters.Add(new CheatAreaGestureFilter(OnSwipe, OnCheatTouch));
        }

        private void OnCheatTouch()
        {
            if (!Disabled && Active)
            {
                _eventAggregator.SendMessageAsync(new CheatEvent { Cheat = ApiRequest.Cheat.CustomCheat });
            }

            OnLongTouch();
        }
    }
}
