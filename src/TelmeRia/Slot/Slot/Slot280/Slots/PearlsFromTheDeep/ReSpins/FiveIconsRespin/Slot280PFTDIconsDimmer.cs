/*
 * Puts a configured set of icons into a dimmed state on the engine that hosts the winning game
 * zone, and later returns them to default. DimIcons finds the engine from the current spin
 * response's base-game mode and zone index. For each configured id it takes the icon node from
 * that engine's icon model and posts "dimmed" to the state machine of the node's first child. Each
 * dimmed node is remembered, so that UndimIcons can post "default" to those same nodes and then
 * forget them.
 */
namespace TelmeRia.Slot.Slot.Slot280.Slots.PearlsFromTheDeep.ReSpins.FiveIconsRespin
{
    using System.Collections.Generic;
    using System.Linq;

    using Monosyne.Ext;
    using Monosyne.Scene.V3;

    using global::ReelsEngine.V2ToV3Migration;

    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot2;
    using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
    using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;

    internal class Slot280PFTDIconsDimmer
    {
        private readonly ISlot280Slot2IconsConfig _iconsConfig;
        private readonly TelmeRia.Shared.Slot.EnvironmentComponents.Decorators.IMultiIconModel _multiIconModel;
        private readonly Slot280SlotConfigurator _slotConfigurator;
        private readonly Slot280BaseGameModeHolder _baseGameModeHolder;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        /// <summary>
        /// Holds the nodes dimmed by the last DimIcons call. UndimIcons empties it.
        /// </summary>
        private readonly List<AbstractNode> _dimmedIcons = new List<AbstractNode>();

        public Slot280PFTDIconsDimmer(ISlot280Slot2IconsConfig iconsConfig, 
            TelmeRia.Shared.Slot.EnvironmentComponents.Decorators.IMultiIconModel multiIconModel, 
            Slot280SlotConfigurator slotConfigurator, 
            Slot280BaseGameModeHolder baseGameModeHolder, 
            IResponseProvider<SpinResponse> responseProvider)
        {
            _iconsConfig = iconsConfig;
            _multiIconModel = multiIconModel;
            _slotConfigurator = slotConfigurator;
            _baseGameModeHolder = baseGameModeHolder;
            _responseProvider = responseProvider;
        }

        public void DimIcons()
        {
            var response = _responseProvider.Current;

            var bgMode = _baseGameModeHolder.GetModeFromServerResponse(response);

            var slotIndex = response.GetGameZoneWinIndexFeature().Index;
            var engineIndex = _slotConfigurator.GetEngineIndexesByMode(bgMode)[slotIndex];

            var iconModel = _multiIconModel.IconModels[engineIndex];
            
            // Undimming first resets any icons left from a previous call, possibly on another
            // engine. It also stops the list from collecting the same nodes twice.
            this.UndimIcons();
            foreach (var iconId in _iconsConfig.DimmedIconsIds)
            {
                // Each icon must be an AbstractNode with at least one child. Otherwise the cast or
                // First throws partway through the loop.
                var icon = (AbstractNode)iconModel.Icon(iconId, false);
                icon.Children.First().PostStateMachineEvent("dimmed");

                _dimmedIcons.Add(icon);
            }
        }

        public void UndimIcons()
        {
            // Posts "default" to each remembered node's first child, mirroring DimIcons, then
            // empties the list. On an empty list it does nothing.
            _dimmedIcons.ForEach(x => x.GetChildren().ToList().First().PostStateMachineEvent("default"));
            _dimmedIcons.Clear();
        }
    }
}
