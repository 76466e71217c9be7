/*
 * Loads and owns one icon scene and icon model per mapping from the configuration parser, and
 * switches which scenes are active by game mode. Initialize must run before GetIconModel or any
 * mode switch. For each mapping it loads the scene file, swaps in additional icons by replacing
 * nodes of the same name, and builds the icon model. Mode switching deinitializes scenes none of
 * whose engines are in the mode, then initializes those with at least one. Dispose releases the
 * loaded scenes and the nodes removed during replacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.Icons;
using TelmeRia.Shared.Slot;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using Slots.Common.Machines;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot280.IconModel
{
    internal class Slot280IconModelStorage : IDisposable
    {
        private readonly Slot280SlotConfigurator _slotConfigurator;
        private readonly IReadOnlyList<Slot280IconModelEngineMapping> _iconMappings;
        private readonly List<AbstractNode> _removedIcons = new List<AbstractNode>();
        
        public Slot280IconModelStorage(Slot280SlotConfigurator slotConfigurator, Slot280IconConfigurationParser iconConfigurationParser)
        {
            _slotConfigurator = slotConfigurator;
            // Mappings are computed once here and reused by every later call.
            _iconMappings = iconConfigurationParser.GetIconMapping();
        }

        public void Initialize(IResourceFactory factory, GameComponent scene, IResourceNameConvention resourceConvention, IIconNameConvention iconConvention)
        {
            foreach (var iconMapping in _iconMappings)
            {
                var iconsScene = factory.Load<AbstractNode>(iconMapping.IconsFileName);
                // The cast requires every icons file to load as a ContainerNode; any other node
                // type throws InvalidCastException here.
                AddIconsToScene(factory, (ContainerNode) iconsScene, iconConvention, iconMapping.AdditionalIcons);
                
                iconMapping.LoadedIconsScene = iconsScene;
                iconMapping.IconModel = CreateIconModel(iconsScene, scene, resourceConvention, iconConvention, iconMapping.SuperSymbols);
            }
        }

        private void AddIconsToScene(IResourceFactory factory, ContainerNode iconsScene, IIconNameConvention iconConvention, IList<Slot280AdditionalIcons> additionalIcons)
        {
            if (additionalIcons.Count == 0)
            {
                return;
            }
            
            foreach (var icons in additionalIcons)
            {
                foreach (var iconId in icons.IconIds)
                {
                    // Removing before adding means an existing node with this name is replaced
                    // rather than duplicated; if none exists, the icon is simply added.
                    var iconName = iconConvention.GetName(iconId, icons.IsAnimated);
                    RemoveIcon(iconsScene, iconName);
                    // The file is loaded once per icon id and given that id's name, so one
                    // FileName can supply several icon nodes.
                    AddIcon(factory, iconsScene, icons.FileName, iconName);
                }
            }
        }

        private void RemoveIcon(ContainerNode iconsScene, string iconName)
        {
            var icon = iconsScene.FindById<AbstractNode>(iconName);
            if (icon != null)
            {
                iconsScene.RemoveChild(icon);
                // Detached nodes are kept so Dispose can still release them once they are no
                // longer reachable through the scene.
                _removedIcons.Add(icon);
            }
        }
        
        private void AddIcon(IResourceFactory factory, ContainerNode iconsScene, string iconPath, string iconName)
        {
            var child = factory.Load<AbstractNode>(iconPath);
            child.Id = iconName;
            iconsScene.AddChild(child);
        }
        
        private IIconModel CreateIconModel(AbstractNode iconsScene, GameComponent soundScene, IResourceNameConvention resourceConvention, IIconNameConvention iconConvention, IList<Symbol> superSymbols)
        {
            // A mapping with no super symbols gets a RightIconModel; one with any super symbols
            // gets a SymbolIconModel that receives them.
            if (superSymbols.IsNullOrEmpty())
            {
                return new RightIconModel(iconsScene, soundScene, iconConvention, resourceConvention.AnimationName);
            }
            return new SymbolIconModel(iconsScene, soundScene, iconConvention, superSymbols, resourceConvention.AnimationName);
        }

        public IIconModel GetIconModel(int engineIndex)
        {
            // Returns null before Initialize has set IconModel; First throws when no mapping lists
            // the engine index.
            return _iconMappings.First(x => x.EngineIndexes.Contains(engineIndex)).IconModel;
        }

        public void SwitchIconsToMode(Slot280GameMode mode)
        {
            // For example, for a mode with engines [0, 1], a mapping with [1, 3] stays initialized
            // and is initialized again, while a mapping with [2] is deinitialized.
            DeinitializeIconsExceptMode(mode);
            InitializeIconsForMode(mode);
        }

        public void InitializeIconsForMode(Slot280GameMode mode)
        {
            var engineIndexes = _slotConfigurator.GetEngineIndexesByMode(mode);
            var nodesToInitialize = _iconMappings.Where(x => IsIntersected(x, engineIndexes)).ToList();
            
            nodesToInitialize.ForEach(x => x.LoadedIconsScene.Initialize());
        }

        public void DeinitializeIconsExceptMode(Slot280GameMode mode)
        {
            var engineIndexes = _slotConfigurator.GetEngineIndexesByMode(mode);
            var nodesToDeinitialize = _iconMappings.Where(x => !IsIntersected(x, engineIndexes)).ToList();
            
            nodesToDeinitialize.ForEach(x => x.LoadedIconsScene.Deinitialize());
        }

        private bool IsIntersected(Slot280IconModelEngineMapping mapping, IList<int> engineIndexes)
        {
            return mapping.EngineIndexes.Intersect(engineIndexes).Any();
        }

        public void Dispose()
        {
            // The null check covers mappings whose scene was never loaded, such as when Dispose
            // runs before Initialize.
            _iconMappings.ForEach(x => x.LoadedIconsScene?.Dispose());
            _removedIcons.ForEach(x => x.Dispose());
        }
    }
}
