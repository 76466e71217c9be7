/*
 * Turns each input line definition into an item whose end points are in the lines holder's local
 * space. When a line names both start and end nodes, their world positions are used, ordered left
 * to right and shifted by the start node's size midpoint. Otherwise the points are computed from
 * the ReelsConfig grid through the virtual GetStartPoint and GetEndPoint methods, which the
 * multi-directional subclass overrides. PrepareCellsOffset runs first for every line.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Models;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.LineAllocator.Configs
{
    public class InternalLineConfig
    {
        protected readonly ContainerNode Scene;
        protected readonly ReelsConfig ReelsConfig;
        protected readonly InputConfig Config;

        public InternalLineConfig(ContainerNode scene, ReelsConfig reelsConfig, InputConfig config)
        {
            Scene = scene;
            ReelsConfig = reelsConfig;
            Config = config;
        }

        /// <summary>
        /// Each read reruns DissectScene with fresh node lookups and a fresh PrepareCellsOffset
        /// pass.
        /// </summary>
        public IEnumerable<InternalLineItemConfig> Items => DissectScene();

        protected static void Swap<T>(ref T a, ref T b)
        {
            T temp = a;
            a = b;
            b = temp;
        }

        protected IEnumerable<InternalLineItemConfig> DissectScene()
        {
            var lineConst = Config.Lines.Length;
            var frames = new List<InternalLineItemConfig>(lineConst);

            var pinHolder = Scene.FindById<AbstractNode>(Config.LinesHolderID);

            if (pinHolder == null)
            {
                throw new ArgumentNullException("Could not find AbstractNode: " + Config.LinesHolderID);
            }

            for (var line = 0; line < lineConst; line++)
            {
                // Runs before either branch, so node-based lines also have their Cells changed in
                // place.
                PrepareCellsOffset(line);

                var frameStart = Config.Lines[line].StartID;
                var frameEnd = Config.Lines[line].EndID;

                if (frameStart != null && frameEnd != null)
                {
                    var start = Scene.FindById<AbstractNode>(frameStart);
                    if (start == null)
                    {
                        throw new ArgumentNullException("Could not find start line point: " + frameStart);
                    }
                        
                    var end = Scene.FindById<AbstractNode>(frameEnd);
                    if (end == null)
                    {
                        throw new ArgumentNullException("Could not find end line point: " + frameEnd);
                    }
                        
                    var startPos = start.CalculateTransformModel().WorldTransform.Position;
                    var endPos = end.CalculateTransformModel().WorldTransform.Position;

                    // Guarantees StartAt is the leftmost point. The line's Cells are not reordered
                    // to match.
                    if (startPos.X > endPos.X)
                    {
                        Swap(ref startPos, ref endPos);
                    }

                    // The start node's size is used for both ends, so both points are moved by the
                    // same amount.
                    var halfSize = start.BoundingRect.Size().GetMidpoint();
                    // The holder's transform maps world positions into holder-local coordinates,
                    // the same space as SymbolOffset.
                    var transform = pinHolder.CalculateTransformModel();

                    frames.Add(
                        new InternalLineItemConfig
                        {
                            StartAt = transform.InvertTransformVector(startPos + halfSize),
                            EndAt = transform.InvertTransformVector(endPos + halfSize),
                            Cells = Config.Lines[line].Cells,
                            Color = Config.Lines[line].Color,
                            CellsMD = Config.Lines[line].CellsMD
                        });  
                }
                else
                {
                    var startAt = GetStartPoint(Config, ReelsConfig, line);
                    var endAt = GetEndPoint(Config, ReelsConfig, line);

                    var item = new InternalLineItemConfig
                    {
                        StartAt = startAt,
                        EndAt = endAt,
                        Cells = Config.Lines[line].Cells,
                        Color = Config.Lines[line].Color,
                        CellsMD = Config.Lines[line].CellsMD,
                    };

                    frames.Add(item);
                }
            }

            return frames;
        }

        /// <summary>
        /// Adds each reel's CellOffset to that reel's row in Cells, in place. Cells needs at least
        /// ReelCount entries. For example, Cells {1,1,1} with CellOffset {0,1,0} becomes {1,2,1}.
        /// </summary>
        protected virtual void PrepareCellsOffset(int line)
        {
            for (var i = 0; i < ReelsConfig.ReelCount; i++)
            {
                Config.Lines[line].Cells[i] += ReelsConfig.CellOffset[i];
            }
        }

        protected virtual Vector2D GetStartPoint(InputConfig config, ReelsConfig reelsConfig, int line)
        {
            // Computed lines start on the holder's left edge at the row centre of reel 0.
            return new Vector2D(0, GetLineY(reelsConfig, 0, config.Lines[line].Cells[0]));
        }

        protected virtual Vector2D GetEndPoint(InputConfig config, ReelsConfig reelsConfig, int line)
        {
            var lastReel = config.ReelsColumnsCount - 1;
            // Computed lines end on the right edge, at SlotSize.Width, using the row chosen for
            // the last reel.
            return new Vector2D(reelsConfig.SlotSize.Width, GetLineY(reelsConfig, lastReel, config.Lines[line].Cells[lastReel]));
        }

        protected float GetLineY(ReelsConfig reelsConfig, int reel, int line)
        {
            // Returns the row's centre Y plus a per-reel shift given in symbol heights. With
            // SymbolOffset.Y 20, SymbolSize.Y 100, row 1 and ReelOffset 0.5: 20 + 100 + 50 + 50 =
            // 220.
            return reelsConfig.SymbolOffset.Y + line * reelsConfig.SymbolSize.Y + reelsConfig.SymbolSize.Y * 0.5f + reelsConfig.ReelOffset[reel] * reelsConfig.SymbolSize.Y;
        }
    }
}
