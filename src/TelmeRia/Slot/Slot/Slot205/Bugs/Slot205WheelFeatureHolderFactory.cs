/*
 * Creates Slot205WheelFeatureHolder instances for the random feature panel, passing each one the
 * shared panel config so every holder checks the same big index.
 */
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.RandomFeature.Holder;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot205.Bugs
{
    class Slot205WheelFeatureHolderFactory : SlotComponent, IRandomFeatureHolderFactory<IMultiWheelFeatureItem>
    {
        private readonly Slot205FeaturePanelConfig _featurePanelConfig;

        public Slot205WheelFeatureHolderFactory(Slot205FeaturePanelConfig featurePanelConfig)
        {
            _featurePanelConfig = featurePanelConfig;
        }

        public IRandomFeatureHolder<IMultiWheelFeatureItem> Create(ControlNode sceneObject, IMultiWheelFeatureItem item)
        {
            return new Slot205WheelFeatureHolder(sceneObject, item, _featurePanelConfig);
        }
    }
}
