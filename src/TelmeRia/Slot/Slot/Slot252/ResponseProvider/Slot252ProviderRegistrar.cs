/*
 * Registers this game's start-game and spin response providers with a provider factory by
 * overriding two hooks of the common registrar. The injected dependencies are split between them.
 * The reel modifier provider goes to the start-game provider. The user data provider and the
 * response modifier go to the spin provider.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot252.DataProviders.UserData;
using TelmeRia.Slot.Slot.Slot252.ResponseProvider.InitialReelsModifiers.Provider;
using TelmeRia.Slot.ReelNetAPI;
using TelmeRia.Slot.SlotCommon.Slot252;
using TelmeRia.Shared.Slot.ReponseModifiers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot252.ResponseProvider
{
    internal class Slot252ProviderRegistrar : CommonProviderRegistrar
    {
        private readonly Slot252Config _config;
        private readonly ISlot252UserDataProvider _userDataProvider;
        private readonly IResponseModifier<SpinResponse> _modifier;
        private readonly ISlot252ReelModifierProvider _reelModifierProvider;

        public Slot252ProviderRegistrar(Slot252Config config, ISlot252UserDataProvider userDataProvider,
                                        IResponseModifier<SpinResponse> modifier,
                                        ISlot252ReelModifierProvider reelModifierProvider)
        {
            _config = config;
            _userDataProvider = userDataProvider;
            _modifier = modifier;
            _reelModifierProvider = reelModifierProvider;
        }

        protected override void RegisterStartGameProvider(IProviderFactory factory)
        {
            // A new start-game provider is built each time this hook runs. It needs only the reel
            // modifier provider to adjust the initial reels after conversion.
            factory.Register(new Slot252StartGameResponseProvider(_reelModifierProvider));
        }

        protected override void RegisterSpinProvider(IProviderFactory factory)
        {
            // The spin provider remembers the previous response between conversions. The instance
            // registered here therefore carries that state for as long as the factory uses it.
            factory.Register(new Slot252SpinResponseProvider(_userDataProvider, _modifier));
        }
    }
}
