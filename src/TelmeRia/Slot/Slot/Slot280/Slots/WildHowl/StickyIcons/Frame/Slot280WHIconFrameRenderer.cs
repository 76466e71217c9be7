/*
 * Draws frame icons over chosen symbols on one reel engine of a multi-engine slot. The constructor
 * selects the engine and icon model by the DTO's EngineIndex, adds a new IconsNode under that
 * engine's icons holder node, and subscribes to ReelStoped. Each time a reel stops, every position
 * whose icon id is listed in IconsIds gets a FrameIconId icon there. Frames accumulate until
 * RemoveFrames clears them, and Dispose unsubscribes.
 */
using System;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot280.ReSpins.StickyIcons.Frame;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot280.Slots.WildHowl.StickyIcons.Frame
{
    internal class Slot280WHIconFrameRenderer : ISlot280IconFrameRenderer, IDisposable
    {
        private readonly IMultiEngineResponseHolder _responseHolder;
        private readonly Slot280WHIconFrameRendererDto _frameDto;
        private readonly IIconModel _iconModel;
        private readonly IReelEngine _reelEngine;
        private readonly IReelsIconsObject _frameIconNode;

        public Slot280WHIconFrameRenderer(IMultiReelEngine multiReelEngine,
            IMultiIconModel multiIconModel,
            ISlotSceneProvider sceneProvider,
            IMultiEngineSlotParams slotParams,
            IMultiEngineResponseHolder responseHolder,
            Slot280WHIconFrameRendererDto frameDto)
        {
            _responseHolder = responseHolder;
            _frameDto = frameDto;

            _reelEngine = multiReelEngine.ReelEngines[_frameDto.EngineIndex];
            _iconModel = multiIconModel.IconModels[_frameDto.EngineIndex];

            // The holder name is a format string; the engine index is substituted to get the scene
            // node id.
            var iconsHolder = slotParams.Params[_frameDto.EngineIndex].ResourceConvention.IconsHolderName;
            //Создание информации для физического рендера

            var iconsHolderNode = sceneProvider.SlotScene.FindById<AbstractNode>(string.Format(iconsHolder, _frameDto.EngineIndex));

            var iconsNode = new IconsNode(sceneProvider.SlotScene.Game);

            iconsNode.Initialize();

            iconsHolderNode.AddChild(iconsNode);

            _frameIconNode = iconsNode;

            _reelEngine.ReelStoped += OnReelStopped;
        }

        private void OnReelStopped(int reelIndex)
        {
            // Icon ids come from the response holder's SubViewReels for this engine, so frames
            // reflect the response data held when the reel stops.
            var reel = _responseHolder.SubViewReels[_frameDto.EngineIndex][reelIndex];
            for (var i = 0; i < reel.Count; i++)
            {
                var iconId = reel[i];
                if (!_frameDto.IconsIds.Contains(iconId))
                {
                    continue;
                }

                // No check is made for an existing frame at the position; entries stay until
                // RemoveFrames is called.
                var icon = _iconModel.Icon(_frameDto.FrameIconId, false, 0);
                var position = _reelEngine.GetIconPositionOnReels(reelIndex, i);
                _frameIconNode.DrawableIcons.Add(new IconsInfo{ Icon = icon, Id = _frameDto.FrameIconId , Position = position });
            }
        }

        /// <summary>
        /// Clears every frame drawn so far; the node stays attached and the reel-stop subscription
        /// remains.
        /// </summary>
        public void RemoveFrames()
        {
            _frameIconNode.DrawableIcons.Clear();
        }

        public void Dispose()
        {
            _reelEngine.ReelStoped -= OnReelStopped;
        }
    }
}
