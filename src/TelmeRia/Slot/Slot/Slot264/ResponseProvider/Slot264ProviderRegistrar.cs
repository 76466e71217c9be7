/*
 * Registers this slot's spin and start-game response providers with the provider factory through
 * the two overrides of CommonProviderRegistrar. The spin provider is the Slot252 one, built from
 * the injected user-data provider and response modifier. The start-game provider gets one icon id,
 * taken from the random-reels config.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using TelmeRia.Slot.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot252.DataProviders.UserData;
using TelmeRia.Slot.Slot.Slot252.ResponseProvider;
using Slots.Common.API.Model.Machine;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot264.ResponseProvider
{
    class Slot264ProviderRegistrar : CommonProviderRegistrar
    {
        private readonly ISlot252UserDataProvider _userDataProvider;
        private readonly IResponseModifier<SpinResponse> _modifier;
        private readonly ISlot262RandomReelsConfig _randomReelsConfig;

        public Slot264ProviderRegistrar(ISlot252UserDataProvider userDataProvider,
                                        IResponseModifier<SpinResponse> modifier,
                                        ISlot262RandomReelsConfig randomReelsConfig)
        {
            _userDataProvider = userDataProvider;
            _modifier = modifier;
            _randomReelsConfig = randomReelsConfig;
        }

        protected override void RegisterSpinProvider(IProviderFactory factory)
        {
            factory
                .Register<SpinGameResponse, SpinResponse>(new Slot252SpinResponseProvider(_userDataProvider, _modifier));
        }

        protected override void RegisterStartGameProvider(IProviderFactory factory)
        {
            // First() throws if RespinIconsIds is empty. The first respin icon id becomes the
            // value the start-game provider writes into every initial cell when a respin round is
            // pending.
            var emptyIconId = _randomReelsConfig.RespinIconsIds.First();
            // Both imported namespaces declare a StartGameResponse, so the type arguments are
            // spelled out in full.
            factory
                .Register<Slots.Common.API.Model.Machine.StartGameResponse, TelmeRia.Core.ReelNetAPI.StartGameResponse>(new Slot264StartGameResponseProvider(emptyIconId));
        }
    }
}
