/*
 * Derives reel-grid geometry from scene marker nodes and the input settings, then turns each
 * configured line into a line model. The constructor builds one ReelsConfig, so a missing marker
 * node throws when the builder is created rather than in Build. Build picks the plain or
 * multi-directional item source and line builder from IsMultiDirectional. It passes the computed
 * items and the frame size to the chosen builder. The item source and the line builder both read
 * the same ReelsConfig instance.
 */
using System;
using Monosyne;
using Monosyne.Scene.V3;
using TelmeRia.Core;
using TelmeRia.Slot.LineAllocator.Configs;

namespace TelmeRia.Slot.LineAllocator.Builders
{
    public class ConfigBuilder
    {
        private readonly ContainerNode _scene;
        /// <summary>
        /// Computed once in the constructor and shared by the item source and the line builder on
        /// every Build call.
        /// </summary>
        private readonly ReelsConfig _reelsConfig;
        private readonly InputConfig _config;

        public ConfigBuilder(ContainerNode scene, InputConfig config)
        {
            _scene = scene;
            _config = config;
            _reelsConfig = MakeReelsConfig(scene, config);
        }

        public LineModel Build()
        {
            // Reading Items reruns the scene dissection. The plain variant adds CellOffset into
            // the InputConfig's Cells arrays in place each time, so calling Build again on the
            // same config adds the offset again.
            var internalLineConfig = GetInternalLineConfig();
            return GetLineBuilder().Build(internalLineConfig.Items, _reelsConfig.FrameSize);
        }

        /// <summary>
        /// Both variants get the same scene, geometry and input config and differ only in how line
        /// end points and cell offsets are handled.
        /// </summary>
        private InternalLineConfig GetInternalLineConfig()
        {
            if (_config.IsMultiDirectional)
            {
                return new MultiDirectionalInternalLineConfig(_scene, _reelsConfig, _config);
            }

            return new InternalLineConfig(_scene, _reelsConfig, _config);
        }

        private LineBuilder GetLineBuilder()
        {
            if (_config.IsMultiDirectional)
            {
                // The multi-directional builder and the plain builder both receive the same
                // distance factor.
                return new MultiDirectionalLineBuilder(_reelsConfig, _config.LineDistanceFactor);
            }

            return new LineBuilder(_reelsConfig, _config.LineDistanceFactor);
        }
        
        private ReelsConfig MakeReelsConfig(ContainerNode scene, InputConfig config)
        {
            var reelsConfig = new ReelsConfig();

            // If the pattern has a "{0}" placeholder it is formatted, otherwise a suffix is
            // appended. For example, "frame_{0}" and "frame" both give "frame_start" and
            // "frame_end".
            var containsFormatter = config.FrameIDPattern.Contains("{0}");
            var startFormatter = containsFormatter ? string.Format(config.FrameIDPattern, "start") : config.FrameIDPattern + "_start";
            var endFormatter = containsFormatter ? string.Format(config.FrameIDPattern, "end") : config.FrameIDPattern + "_end";

            var frameStart = scene.FindById<AbstractNode>(startFormatter);
            var frameEnd = scene.FindById<AbstractNode>(endFormatter);
            var pinsRoot = scene.FindById<AbstractNode>(config.LinesHolderID);

            // The lines holder is checked before the two frame markers, so when several nodes are
            // missing only the holder is reported.
            if (pinsRoot == null)
            {
                throw new ArgumentNullException("Can not find AbstractNode: " + config.LinesHolderID);
            }

            if (frameStart == null)
            {
                throw new ArgumentNullException("Can not find AbstractNode: " + startFormatter);
            }

            if (frameEnd == null)
            {
                throw new ArgumentNullException("Can not find AbstractNode: " + endFormatter);
            }

            reelsConfig.SlotSize = pinsRoot.BoundingRect.Size();
            // The pitch between cells is the marker distance divided by the number of gaps. For
            // example, a start X of 100, an end X of 500 and 5 columns give 100 per reel. At least
            // two columns and two rows are needed for a finite pitch.
            reelsConfig.SymbolSize = new Vector2D
            (
                (frameEnd.TransformModel.Position.X - frameStart.TransformModel.Position.X) / (config.ReelsColumnsCount - 1),
                (frameEnd.TransformModel.Position.Y - frameStart.TransformModel.Position.Y) / (config.ReelsRowsCount - 1)
            );

            // The start marker's world position is mapped into the lines holder's local space, so
            // all later line coordinates are relative to the holder.
            reelsConfig.SymbolOffset = pinsRoot.CalculateTransformModel().InvertTransformVector(frameStart.CalculateTransformModel().WorldTransform.Position);

            reelsConfig.FrameSize = frameStart.BoundingRect.Size();
            reelsConfig.ReelCount = config.ReelsColumnsCount;
            reelsConfig.LineCount = config.ReelsRowsCount;
            
            // ReelOffset is optional. When null or empty it becomes zeros, one per reel. When
            // given, it needs exactly one entry per column, or construction throws.
            if (config.ReelOffset != null && config.ReelOffset.Length > 0)
            {
                if (config.ReelOffset.Length != config.ReelsColumnsCount)
                {
                    throw new ArgumentNullException("ReelOffset, if used, should be propogated to all reels");
                }

                reelsConfig.ReelOffset = config.ReelOffset;
            }
            else
            {
                reelsConfig.ReelOffset = new float[reelsConfig.ReelCount];
            }
            
            // CellOffset follows the same rule: zeros when null or empty, otherwise exactly one
            // entry per column.
            if (config.CellOffset != null && config.CellOffset.Length > 0)
            {
                if (config.CellOffset.Length != config.ReelsColumnsCount)
                {
                    throw new ArgumentNullException("CellOffset, if used, should be propogated to all reels");
                }

                reelsConfig.CellOffset = config.CellOffset;
            }
            else
            {
                reelsConfig.CellOffset = new int[reelsConfig.ReelCount];
            }

            // Only the first line is consulted, so Lines must have at least one entry. If that
            // line names a start node, its size becomes the pushpin size; otherwise the frame size
            // is used.
            var frameStartFormated = config.Lines[0].StartID;
            if (frameStartFormated != null)
            {
                var framePushpin = scene.FindById<AbstractNode>(frameStartFormated);
                if (framePushpin == null)
                {
                    throw new ArgumentNullException("Can not find AbstractNode: " + frameStartFormated);
                }

                reelsConfig.PushpinSize = framePushpin.BoundingRect.Size();
            }
            else
            {
                reelsConfig.PushpinSize = reelsConfig.FrameSize;
            }

            return reelsConfig;
        }
        
     
    }
}
