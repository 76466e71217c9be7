/*
 * Gives each reel engine its own line model and line input settings on top of the shared
 * multi-line provider. The parameter count tells the base how many engines there are. Each engine
 * index then picks that engine's parameters and names its line holder and frame IDs.
 */
using TelmeRia.Slot.Common.LineModel;
using TelmeRia.Slot.LineAllocator.Configs;
using TelmeRia.Slot.SlotCommon;

using Monosyne.Components;

using Slots.Common.Machines;

using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot280.SlotConfiguration
{
    internal class Slot280MultiLineProvider : MultiLineProvider
    {
        private readonly IReadOnlyList<IGraphicsSlotParams> _params;

        private const string LinesFile = "slot/lines.json";
        private const string LinesHolderTemplate = "lines_holder_{0}";
        private const string FrameIdTemplate = "slot_{0}_{1}";

        public Slot280MultiLineProvider(IReadOnlyList<IGraphicsSlotParams> parameters) : base(parameters.Count)
        {
            _params = parameters;
        }

        /// <summary>
        /// The passed convention is swapped for the one in this engine's parameters, so engineIndex
        /// must be below the parameter count.
        /// </summary>
        protected override TelmeRia.Core.Lines.ILineModel CreateLineModel(int engineIndex, GameComponent scene, IResourceFactory resourceFactory, IResourceNameConvention resourceConvention) => base.CreateLineModel(engineIndex, scene, resourceFactory, _params[engineIndex].ResourceConvention);

        protected override InputConfig CreateInputConfig(int engineIndex, IResourceFactory resourceFactory, string fileName)
        {
            // Every engine reads the same lines file, whatever fileName is passed in.
            var config = base.CreateInputConfig(engineIndex, resourceFactory, LinesFile);

            config.LinesHolderID = string.Format(LinesHolderTemplate, engineIndex);
            // The literal "{0}" is passed back in as an argument, so engine 2 gets "slot_{0}_2"
            // and a later format call still has a slot to fill.
            config.FrameIDPattern = string.Format(FrameIdTemplate, "{0}", engineIndex);

            return config;
        }
    }
}
