/*
 * Saves a user level and status pair, and separately refreshes the user balance.
 */
using Slots.Common.API.Model.UserInfo;

namespace TelmeRia.Slot.Slot.Slot252.DataProviders.UserData
{
    internal interface ISlot252UserDataProvider
    {
        void SaveData(UserLevel userLevel, UserStatus userStatus);
        void UpdateUserBalance();
    }
}
