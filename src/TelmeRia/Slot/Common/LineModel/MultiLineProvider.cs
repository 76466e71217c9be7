using System.Collections.Generic;
using System.Linq;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Machines;
using TelmeRia.Core.Lines;
using TelmeRia.Slot.LineAllocator.Builders;
using TelmeRia.Slot.LineAllocator.Configs;

namespace TelmeRia.Slot.Common.LineModel
{
    /// <summary>
    /// Builds the line model of each engine of a multi-engine slot from the line allocator: the engine's
    /// input config (read from the convention's line config file) laid over the scene, the lines as wide as
    /// the scene's line width node is high. Machines change the config or convention an engine uses
    /// (Slot280MultiLineProvider).
    /// </summary>
    public class MultiLineProvider
    {
        private readonly int _engineCount;

        public MultiLineProvider(int engineCount)
        {
            _engineCount = engineCount;
        }

        public List<ILineModel> CreateLineModels(GameComponent scene, IResourceFactory resourceFactory, IResourceNameConvention resourceConvention)
        {
            return Enumerable.Range(0, _engineCount)
                .Select(engineIndex => CreateLineModel(engineIndex, scene, resourceFactory, resourceConvention))
                .ToList();
        }

        protected virtual ILineModel CreateLineModel(int engineIndex, GameComponent scene, IResourceFactory resourceFactory, IResourceNameConvention resourceConvention)
        {
            var config = CreateInputConfig(engineIndex, resourceFactory, resourceConvention.LineConfigFile);
            var lines = new ConfigBuilder((ContainerNode)scene, config).Build();
            var lineWidth = scene.BfSearch(resourceConvention.LinesWidthName).GetSize().Height;
            return new DefaultLineModel(lines.LinesData, lines.SymbolsData, lines.ReelsData, lineWidth);
        }

        protected virtual InputConfig CreateInputConfig(int engineIndex, IResourceFactory resourceFactory, string fileName)
        {
            return resourceFactory.Load<InputConfig>(fileName);
        }
    }
}
