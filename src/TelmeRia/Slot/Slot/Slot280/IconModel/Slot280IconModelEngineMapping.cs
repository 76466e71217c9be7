/*
 * Holds one icon scene file with the super symbols, additional icons and engine indexes that use
 * it, plus the loaded scene and icon model that the storage fills in.
 */
using System.Collections.Generic;
using Monosyne.Scene.V3;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot280.IconModel
{
    internal class Slot280IconModelEngineMapping
    {
        public string IconsFileName { get; }
        public IList<Symbol> SuperSymbols { get; }
        public IList<Slot280AdditionalIcons> AdditionalIcons { get; }
        public IReadOnlyList<int> EngineIndexes { get; }

        /// <summary>
        /// Both settable properties stay null until the storage's Initialize loads the file and
        /// builds the model.
        /// </summary>
        public AbstractNode LoadedIconsScene { get; set; }
        public IIconModel IconModel { get; set; }

        public Slot280IconModelEngineMapping(string iconsFileName, IList<Symbol> superSymbols, IList<Slot280AdditionalIcons> additionalIcons, List<int> indexes)
        {
            IconsFileName = iconsFileName;
            SuperSymbols = superSymbols;
            AdditionalIcons = additionalIcons;
            EngineIndexes = indexes;
        }
    }
}
