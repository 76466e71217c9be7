/*
 * Machine environment for slots that run several reel engines side by side. Each per-engine
 * collection is indexed by engine number, from 0 to EnginesCount - 1. The constructor fills the
 * readonly parts from the slot params and game configs. The public mutable collections and
 * MultiReelEngines are assigned later, for instance by
 * MultiEngineReelEngineComponent.ProcessEnvironment.
 */
using System.Collections.ObjectModel;
using ContentSystem;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared.ServiceFacade;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;
using Slots.Common;
using Slots.Common.Screen;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Shared.Slot.MultiEngine
{
    [System.Obsolete("Don't use this class, inject needed interfaces")]
    public class MultiEngineMachineEnvironment : MachineEnvironment
    {
        public readonly int EnginesCount;
        public readonly MultiEngineResponseHolder MultiResponseHolder;
        public readonly ReadOnlyCollection<IGameConfig> MultiGameConfigs;
        public readonly MultiEngineSlotParams MultiSlotParams;
        public readonly ReadOnlyCollection<MultiEngineReelMapping> ReelMappings;
        /// <summary>
        /// Assigned after construction, and null until a component fills them.
        /// </summary>
        public ReadOnlyCollection<IReelsConfig> MultiReelsConfigs;
        public ReadOnlyCollection<IIconEnumerator> MultIconEnumerators;
        public ReadOnlyCollection<IReelsIconsObject> MultiAnimIconRenderObjects;
        public ReadOnlyCollection<IReelsIconsObject> MultiIconRenderObjects;
        public ReadOnlyCollection<IReelAnimationActivator> MultiEngineWildActivators;
        public ReadOnlyCollection<IIconModel> MultiIconModels;
        public MultiReelEngines MultiReelEngines;
        public ReadOnlyCollection<IReelsLinesObject> MultiLinesRenderObjects;
        

        public MultiEngineMachineEnvironment(LoadContext context, ResponseConverter respConverter, IDispatcher dispatcher, ReadOnlyCollection<IGameConfig> gameConfigs, IUiControlFactory uiFactory, SpinFacade spinFacade, IMachineServiceFacade serviceFacade, SlotUiControlFactory slotUiControlFactory, IContentProvider featuresContentProvider)
            : base(context, respConverter, dispatcher, uiFactory, spinFacade, serviceFacade, slotUiControlFactory, featuresContentProvider)
        {
            MultiGameConfigs = gameConfigs;
            // Requires the base constructor to have produced a MultiEngineSlotParams. Any other
            // type gives null here, and the next line throws.
            MultiSlotParams = SlotParams as MultiEngineSlotParams;
            ReelMappings = new ReadOnlyCollection<MultiEngineReelMapping>(MultiSlotParams.ReelMappings);
            // The engine count is the number of entries in Params, and the response holder is
            // sized to match it.
            EnginesCount = MultiSlotParams.Params.Count;
            MultiResponseHolder = new MultiEngineResponseHolder(EnginesCount);
        }
    }
}
