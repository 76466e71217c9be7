/*
 * Places lines defined by CellsMD lists of [reel, row] pairs and chooses an edge point from the
 * first and last cells. If those cells share a reel, the line runs vertically from top to bottom
 * at that reel's centre X. Otherwise the start goes on the left edge for reel 0, the top edge for
 * row 0, or else the bottom edge. The end goes on the right edge for the last reel, otherwise the
 * top or bottom edge.
 */
using System.Linq;
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.LineAllocator.Configs
{
    internal class MultiDirectionalInternalLineConfig : InternalLineConfig
    {
        public MultiDirectionalInternalLineConfig(ContainerNode scene, ReelsConfig reelsConfig, InputConfig config) : base(scene, reelsConfig, config)
        {
        }
        
        /// <summary>
        /// CellOffset is not applied, so CellsMD and Cells keep their configured values.
        /// </summary>
        protected override void PrepareCellsOffset(int line)
        {
            //ignore for multi-directional 
        }
        
        protected override Vector2D GetStartPoint(InputConfig config, ReelsConfig reelsConfig, int line)
        {
            // CellsMD must be non-empty; First and Last throw on an empty sequence.
            var cells = config.Lines[line].CellsMD;
            var firstCell = cells.First();
            var lastCell = cells.Last();
            
            // For example, cells [2,0] and [2,2] give a vertical line starting at the top edge
            // above reel 2.
            if (firstCell.GetReel() == lastCell.GetReel())
            {
                return new Vector2D(GetLineX(reelsConfig, firstCell), 0);
            }
            
            if (firstCell.GetReel() == 0)
            {
                return new Vector2D(0, GetLineY(reelsConfig, firstCell.GetReel(), firstCell.GetLine()));
            }

            if (firstCell.GetLine() == 0)
            {
                return new Vector2D(GetLineX(reelsConfig, firstCell), 0);
            }
            
            // Any other first cell starts on the bottom edge, at SlotSize.Height.
            return new Vector2D(GetLineX(reelsConfig, firstCell), reelsConfig.SlotSize.Height);
        }

        protected override Vector2D GetEndPoint(InputConfig config, ReelsConfig reelsConfig, int line)
        {
            var lastReel = config.ReelsColumnsCount - 1;
            var cells = config.Lines[line].CellsMD;
            var firstCell = cells.First();
            var lastCell = cells.Last();
            
            if (firstCell.GetReel() == lastCell.GetReel())
            {
                // A vertical line ends on the bottom edge at the same reel's centre X.
                return new Vector2D(GetLineX(reelsConfig, lastCell), reelsConfig.SlotSize.Height);
            }
            
            if (lastCell.GetReel() == lastReel)
            {
                return new Vector2D(reelsConfig.SlotSize.Width, GetLineY(reelsConfig, lastCell.GetReel(), lastCell.GetLine()));
            }

            if (lastCell.GetLine() == 0)
            {
                return new Vector2D(GetLineX(reelsConfig, lastCell), 0);
            }
            
            return new Vector2D(GetLineX(reelsConfig, lastCell), reelsConfig.SlotSize.Height);
        }
        
        private float GetLineX(ReelsConfig reelsConfig, int[] cells)
        {
            // Returns the reel's centre X, with no ReelOffset applied. Reel 2 with SymbolSize.X
            // 100 and SymbolOffset.X 20 gives 200 + 20 + 50 = 270.
            return cells.GetReel() * reelsConfig.SymbolSize.X + reelsConfig.SymbolOffset.X + reelsConfig.SymbolSize.X / 2f;
        }
    }
}
