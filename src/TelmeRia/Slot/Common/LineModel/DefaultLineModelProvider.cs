using TelmeRia.Core.Lines;
using Monosyne.Components;
using Monosyne.Polyline;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Common.LineModel
{
    /// <summary>
    /// Builds the line model from the machine's polyline sheets, read from the game's assets at the paths the
    /// resource convention names: the pay lines, the symbol bounds and the reel bounds. The lines are as wide as
    /// the scene's line width node is high.
    /// </summary>
    public class DefaultLineModelProvider : ILineModelProvider
    {
        public ILineModel Create(GameComponent scene, IResourceFactory resourceFactory, IResourceNameConvention resourceConvention)
        {
            var lines = ReadSheet(scene, resourceConvention.LineFile);
            var symbolsBound = ReadSheet(scene, resourceConvention.FrameLineFile);
            var reelsBound = ReadSheet(scene, resourceConvention.ReelBoundFileName);
            var lineWidth = scene.BfSearch(resourceConvention.LinesWidthName).GetSize().Height;
            return CreateLineModel(lines, symbolsBound, reelsBound, lineWidth);
        }

        protected virtual ILineModel CreateLineModel(PolylineSheet lines, PolylineSheet symbolsBound, PolylineSheet reelsBound, float lineWidth)
        {
            return new DefaultLineModel(lines, symbolsBound, reelsBound, lineWidth);
        }

        private static PolylineSheet ReadSheet(GameComponent scene, string path)
        {
            using (var stream = scene.Game.Platform.FileSystem.AssetStorage.OpenRead(path))
            {
                return PolylineSheetReader.Read(stream);
            }
        }
    }
}
