/*
 * Builds one interval action that animates a list of cash icon animation models.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot221.ScatterPay {
    public interface ISlot221CashIconAnimationController {
        AbstractIntervalAction CreateAnimation(IList<Slot221CashIconAnimationModel> iconsData);
    }
}
