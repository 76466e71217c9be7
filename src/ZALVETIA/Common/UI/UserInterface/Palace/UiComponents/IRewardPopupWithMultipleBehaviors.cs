/*
 * Reward popup contract with one setter per reward kind, each taking the icon node to show, plus a
 * close event and an awaitable or immediate hide.
 */
using Monosyne.Scene.V3;
using System;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Palace.UiComponents
{
    /// <summary>
    /// Reward popup that shows ixrolix kind at a time through its Set methods.
    /// </summary>
    public interface IRewardPopupWithMultipleBehaviors
    {
        event Action CloseAction;

        void SetCoinsState(string coinsAmount, AbstractNode icon);
        void SetJackpotState(string coinsAmount, AbstractNode icon);
        /// <summary>
        /// Stars, rapid and duplex take an hours string, coins and jackpot take an amount string,
        /// treats take an int, and the two chest states take only an icon.
        /// </summary>
        void SetStarsState(string hours, AbstractNode icon);
        void SetRapidState(string hours, AbstractNode icon);
        void SetDuplexState(string hours, AbstractNode icon);
        void SetTreatsState(int treats, AbstractNode icon);
        void SetJokerChestState(AbstractNode icon);
        void SetUsualChestState(AbstractNode icon);

        Task HidePopupAsync();
        void HidePopupWithoutAnimation();
    }
}
