/*
 * Graphics slot settings that replace the default line model with one built by an
 * NWaysLineModelProvider.
 */
using TelmeRia.Core.ResourceConventions;
using TelmeRia.Core.Resolutions;
using TelmeRia.Core.BaseGame.GameLogic;
using TelmeRia.Core.Lines;
using Monosyne.Components;
using Slots.Common.Machines;
using Slots.Common.Network;
using TelmeRia.Slot.Common.LineModel;
using TelmeRia.Core.Browsers;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot49
{
    class NWaysGraphicsSlotParams : DefaultGraphicsSlotParams
    {
        public override ILineModel CreateLineModel(GameComponent scene, IResourceFactory resourceFactory)
        {
            // The provider is stored in the inherited field as well as being used to build the
            // model.
            _lineModelProvider = new NWaysLineModelProvider();
            return _lineModelProvider.Create(scene, resourceFactory, ResourceConvention);
        }
    }
}
