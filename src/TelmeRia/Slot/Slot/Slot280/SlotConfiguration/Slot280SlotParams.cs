/*
 * Feeds the multi-engine slot base with the params, reel mappings and icon enumerators collected
 * by Slot280SlotConfigurator, and sets the scene, footer and provider options for this game.
 */
namespace TelmeRia.Slot.Slot.Slot280.SlotConfiguration
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using TelmeRia.Core.BaseGame.Config;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Slot.Common.LineModel;
    using TelmeRia.Slot.MultiEngine;
    using TelmeRia.Slot.Slot.Slot280.Config.Regular;
    using TelmeRia.Slot.SlotCommon;
    using ContentSystem.Scenes;
    using JetBrains.Annotations;
    using Monosyne;
    using global::Slots.Common.Utils;
    using global::ReelsEngine;
    using Symbol = global::ReelsEngine.Symbol;

    [UsedImplicitly]
    internal class Slot280SlotParams : MultiEngineSlotParams
    {
        private readonly Slot280SlotConfigurator _slotConfigurator;

        protected override Size ViewReelsSize => Size.Empty;

        public Slot280SlotParams(ISlot280RegularConfig regularConfig, Slot280SlotConfigurator slotConfigurator)
            : base(regularConfig.ReelCount, regularConfig.LineCount)
        {
            _slotConfigurator = slotConfigurator;
            SceneVersion = SceneVersion.V3;
            FooterType = FooterType.Slot260v2;
            UseGlobalProviderFactory = true;
        }

        protected override MultiLineProvider CreateMultiLineProvider()
        {
            return new Slot280MultiLineProvider(Params);
        }

        protected override void DefineSlotParams()
        {
            // Params is filled in the configurator's order, so its positions match the engine
            // indexes used by GetSuperSymbols.
            _slotConfigurator.Params.ForEach(x => Params.Add(x));
        }

        protected override void DefineMapReels()
        {
            _slotConfigurator.ReelMappings.ForEach(x => ReelMappings.Add(x));
        }

        public override IIconEnumerator CreateIconEnumerator()
        {
            // Supplies one enumerator per engine through MultiIconEnumerators and returns null
            // instead of a single enumerator.
            MultiIconEnumerators = new ReadOnlyCollection<IIconEnumerator>(_slotConfigurator.IconEnumerators.ToList());
            return null;
        }

        protected override IList<Symbol> GetSuperSymbols(int index, IGraphicsSlotParams currentParams)
        {
            // Looks up super symbols by engine index in Params, and currentParams is not used.
            return Params[index].SuperSymbols;
        }

        public override void ValidateStartGameResponse(StartGameResponse gameResp, IGameConfig gameConfig)
        {
            base.ValidateStartGameResponse(gameResp, gameConfig);

            // Runs after the base validation, then replaces InitialReels with a new list in
            // reverse order, so the last entry in the response becomes the first.
            gameResp.InitialReels = gameResp.InitialReels.Select(p => p).Reverse().ToList();
        }
    }
}
