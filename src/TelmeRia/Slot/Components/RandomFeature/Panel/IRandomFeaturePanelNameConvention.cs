/*
 * Names and name patterns for panel cells and items, the panel itself, start and end points,
 * moving and triggering sounds, and item trigger particles.
 */
namespace TelmeRia.Slot.Components.RandomFeature.Panel
{
   internal interface IRandomFeaturePanelNameConvention
   {
      string CellNamePattern { get; } 
      string ItemNamePattern { get; }

      string FeaturePanelName { get; }
      string StartPointName { get; }
      string EndPointName { get; }
      string MovingSoundName { get; }
      string TriggeringSoundName { get; }
      string ItemTriggerParticlesName { get; }
   }
}
