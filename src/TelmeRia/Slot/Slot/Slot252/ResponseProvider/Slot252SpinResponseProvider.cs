/*
 * Converts server spin responses, saves the user's level and status, and passes each result to the
 * response modifier together with the previous converted response.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot252.DataProviders.UserData;
using TelmeRia.Slot.ReelNetAPI.Providers;
using TelmeRia.Shared.Slot.ReponseModifiers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot252.ResponseProvider
{
    internal class Slot252SpinResponseProvider : SpinResponseProvider
    {
        private readonly ISlot252UserDataProvider _userDataProvider;
        private readonly IResponseModifier<SpinResponse> _modifier;

        /// <summary>
        /// Null until the first conversion, so the modifier receives null as the previous response
        /// on the first spin.
        /// </summary>
        private SpinResponse _previousResponse;

        public Slot252SpinResponseProvider(
            ISlot252UserDataProvider userDataProvider,
            IResponseModifier<SpinResponse> modifier)
        {
            _userDataProvider = userDataProvider;
            _modifier = modifier;
        }

        public override SpinResponse ConvertObject(SpinGameResponse obj)
        {
            var spinResponse = base.ConvertObject(obj);
            _userDataProvider.SaveData(obj.userLevel, obj.userStatus);
            _modifier.Modify(spinResponse, _previousResponse);
            // Stored after modification, so the next call sees this response exactly as it was
            // returned.
            return _previousResponse = spinResponse;
        }
    }
}
