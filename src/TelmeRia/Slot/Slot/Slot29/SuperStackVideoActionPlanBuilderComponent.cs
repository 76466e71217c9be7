/*
 * Swaps in a big-video action plan builder that also carries a super-stack detector, which looks
 * for stacks of at least the configured minimum size on the view reels. After the base environment
 * setup runs, the video activator and detector are built, then passed to the new builder along
 * with the machine's reel engine, line and icon models, activators and spin-response state
 * machine.
 */
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Common.SuperStack;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot29
{
  internal class SuperStackVideoActionPlanBuilderComponent : BigVideoActionPlanBuilderComponent
  {
    private readonly Size _minStackSize;

    public SuperStackVideoActionPlanBuilderComponent(Size minStackSize) =>
      _minStackSize = minStackSize;

    public override void ProcessEnvironment()
    {
      // The base runs first, so the assignment to AbstractActionPlanBuilder below replaces any
      // builder the base has set.
      base.ProcessEnvironment();

      var videoReelAnimationActivator = new BigVideoActivator(MachineEnvironment.ReelEngine, _context, _bigVideoHolder);
      // The detector gets the grid as reel count by line count, plus the icon index of every
      // configured wild icon.
      ViewReelsSuperStackDetector superStackDetector = new(_minStackSize,
        new(_graphicsSlotParams.ReelCount, _graphicsSlotParams.LineCount),
        _graphicsSlotParams.WildIcons.Select(i => i.IconIndex).ToList());

      MachineEnvironment.AbstractActionPlanBuilder = new BigVideoActionPlanBuilder(
        MachineEnvironment.ReelEngine,
        MachineEnvironment.LineModel,
        MachineEnvironment.LineRenderObject,
        MachineEnvironment.AnimationName,
        MachineEnvironment.AnticipatorActivator,
        MachineEnvironment.WildActivator,
        MachineEnvironment.FeatureActivator,
        _graphicsSlotParams.WildIcons,
        _graphicsSlotParams.WildEnumerator,
        MachineEnvironment.GetGameStateMachine<GameStateMachine<SpinResponse>>(),
        MachineEnvironment.IconModel,
        videoReelAnimationActivator,
        superStackDetector);
    }
  }
}
