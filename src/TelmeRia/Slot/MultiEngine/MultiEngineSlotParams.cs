using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Machines;
using TelmeRia.Core.Lines;
using TelmeRia.PririTix;
using TelmeRia.Slot.Common.LineModel;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// Parameters of a slot that runs several reel engines: Params[i] and ReelMappings[i] describe engine i.
    /// Both are filled by DefineSlotParams and DefineMapReels when the object is built through
    /// PostConstructionFactory, so that they may read what the subclass constructor has set.
    /// </summary>
    public abstract class MultiEngineSlotParams : DefaultGraphicsSlotParams, IPostConstruction
    {
        public List<IGraphicsSlotParams> Params { get; } = new List<IGraphicsSlotParams>();

        public List<MultiEngineReelMapping> ReelMappings { get; } = new List<MultiEngineReelMapping>();

        /// <summary>
        /// Filled by CreateIconEnumerator, one per engine.
        /// </summary>
        public ReadOnlyCollection<IIconEnumerator> MultiIconEnumerators { get; protected set; }

        /// <summary>
        /// Filled by CreateReelConfig, one per engine.
        /// </summary>
        public ReadOnlyCollection<IReelsConfig> MultiReelConfigs { get; protected set; }

        /// <summary>
        /// Filled by CreateLineModel, one per engine.
        /// </summary>
        public ReadOnlyCollection<ILineModel> MultiLineModels { get; protected set; }

        /// <summary>
        /// Size of the whole field of the spin response that the engines share.
        /// </summary>
        protected abstract Size ViewReelsSize { get; }

        /// <summary>
        /// A negative count stands for the matching side of ViewReelsSize, taken at post-construction.
        /// </summary>
        protected MultiEngineSlotParams(int reelCount, int lineCount)
        {
            ReelCount = reelCount;
            LineCount = lineCount;
        }

        public void PostConstruction()
        {
            if (ReelCount < 0)
                ReelCount = ViewReelsSize.Width;
            if (LineCount < 0)
                LineCount = ViewReelsSize.Height;

            DefineSlotParams();
            DefineMapReels();
        }

        protected abstract void DefineSlotParams();

        protected abstract void DefineMapReels();

        /// <summary>
        /// Creates the icon enumerator of every engine into MultiIconEnumerators; the single result is null.
        /// </summary>
        public override IIconEnumerator CreateIconEnumerator()
        {
            MultiIconEnumerators = Params
                .Select((p, engineIndex) => CreateIconEnumerator(engineIndex, p.ReelCount, p.LineCount))
                .ToList().AsReadOnly();
            return null;
        }

        protected virtual IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            return new DefaultIconEnumerator(slotColumns, slotRows);
        }

        /// <summary>
        /// Creates the line model of every engine into MultiLineModels, through the machine's multi line provider
        /// or else each from its own params; the single result is null.
        /// </summary>
        public override ILineModel CreateLineModel(GameComponent scene, IResourceFactory resourceFactory)
        {
            MultiLineModels = (CreateMultiLineProvider()?.CreateLineModels(scene, resourceFactory, ResourceConvention)
                               ?? Params.Select(p => p.CreateLineModel(scene, resourceFactory)).ToList()).AsReadOnly();
            return null;
        }

        /// <summary>
        /// The provider of a machine whose engines' line models come from the line allocator; by default
        /// none, and each engine's params make its own.
        /// </summary>
        protected virtual MultiLineProvider CreateMultiLineProvider()
        {
            return null;
        }

        /// <summary>
        /// The indexes of the given icons of every engine (an engine without such icons has none).
        /// </summary>
        internal List<List<int>> GetIconIndexes(Func<IGraphicsSlotParams, IEnumerable<IconDescr>> icons)
        {
            return Params.Select(p => icons(p)?.Select(icon => icon.IconIndex).ToList() ?? new List<int>()).ToList();
        }

        /// <summary>
        /// Creates the reels config of every engine into MultiReelConfigs; the single result is null.
        /// Engine i lies in the icons holder named by its convention's IconsHolderName formatted with i; the
        /// cell size is the distance between the holder's start and end markers spread over the gaps, or the
        /// end marker's own size on a side of one cell.
        /// </summary>
        public override IReelsConfig CreateReelConfig(GameComponent so)
        {
            var multiReelConfigs = new List<IReelsConfig>(Params.Count);
            for (var engineIndex = 0; engineIndex < Params.Count; engineIndex++)
            {
                var gfxParams = Params[engineIndex];
                var iconsHolder = so.BfSearch(string.Format(gfxParams.ResourceConvention.IconsHolderName, engineIndex));
                var slotStart = iconsHolder.BfSearch(string.Format(gfxParams.ResourceConvention.SlotStartHolderName, engineIndex));
                var slotEnd = iconsHolder.BfSearch(string.Format(gfxParams.ResourceConvention.SlotEndHolderName, engineIndex));

                var horizontalDelta = gfxParams.ReelCount == 1
                    ? slotEnd.GetSize().Width
                    : (slotEnd.GetTransformModel().Position.X - slotStart.GetTransformModel().Position.X) / (gfxParams.ReelCount - 1);
                var verticalDelta = gfxParams.LineCount == 1
                    ? slotEnd.GetSize().Height
                    : (slotEnd.GetTransformModel().Position.Y - slotStart.GetTransformModel().Position.Y) / (gfxParams.LineCount - 1);

                multiReelConfigs.Add(CreateReelsConfig(engineIndex, iconsHolder, new Vector2D(horizontalDelta, verticalDelta), gfxParams));
            }

            MultiReelConfigs = multiReelConfigs.AsReadOnly();
            return null;
        }

        /// <summary>
        /// The engine's grid starts at its icons holder and spans its reels and lines in cells of symbolSize;
        /// it is shifted up by the rows that the tallest of the engine's super symbols hangs below its cell.
        /// </summary>
        protected virtual DefaultReelsConfig CreateReelsConfig(int engineIndex, GameComponent iconHolder, Vector2D symbolSize, IGraphicsSlotParams currentParams)
        {
            var config = new DefaultReelsConfig(
                new Vector2D(iconHolder.GetTransformModel().Position),
                new Vector2D(symbolSize.X * currentParams.ReelCount, symbolSize.Y * currentParams.LineCount),
                symbolSize, currentParams.ReelCount, currentParams.LineCount);

            var superSymbols = GetSuperSymbols(engineIndex, currentParams);
            var rowsBelow = superSymbols == null || superSymbols.Count == 0 ? 0 : superSymbols.Max(s => s.Height) - 1;
            if (rowsBelow > 0)
                config.Offset = new Vector2D(0, -symbolSize.Y * rowsBelow);
            return config;
        }

        /// <summary>
        /// The super symbols of engine index: by default those its own params declare.
        /// </summary>
        protected virtual IList<Symbol> GetSuperSymbols(int index, IGraphicsSlotParams currentParams)
        {
            return currentParams.SuperSymbols;
        }
    }
}
