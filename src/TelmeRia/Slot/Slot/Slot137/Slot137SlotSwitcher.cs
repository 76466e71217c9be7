/*
 * Switches between a regular slot and a respin slot by mode. Initialize registers two activation
 * controllers. The regular one pairs the "slot_0" control node with the regular engine. The respin
 * one pairs "slot_1" with every engine except the regular and animation engines. GetSwitchAction
 * takes the base switch action and, when switching to regular mode, appends hiding the respin
 * counter panel after it. The constructor only stores its arguments, so Initialize must run before
 * any switch action is requested.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot137
{
    internal class Slot137SlotSwitcher : ActionSlotSwitcherBase<IActionSlotActivationController>
    {        
        protected readonly GameComponent SlotScene;
        
        protected readonly IReadOnlyList<Core.ReelEngine> ReelEngines;
        
        protected readonly ISlot137RespinCounterPanel RespinCounterPanel;

        protected readonly int AnimEngineIndex;

        protected readonly int RegularEngineIndex;

        protected readonly ISlotSwitcherConfig SwitchConfig; 

        protected virtual string RegularSlotName
        {
            get { return  "slot_0"; }
        }

        protected virtual string RespinSlotName
        {
            get { return "slot_1"; }
        }

        /// <summary>
        /// The show and hide state names, like the slot names, are overridable and are handed to
        /// the activation controllers in Initialize.
        /// </summary>
        protected virtual string RegularSlotShowStateName
        {
            get { return "default"; }
        }

        protected virtual string RegularSlotHideStateName
        {
            get { return "hide"; }
        }

        protected virtual string RespinSlotShowStateName
        {
            get { return "show"; }
        }

        protected virtual string RespinSlotHideStateName
        {
            get { return "hide"; }
        }

        public Slot137SlotSwitcher(IReadOnlyList<Core.ReelEngine> reelEngines, 
            ISlot137RespinCounterPanel respinCounterPanel, 
            GameComponent slotScene, 
            int animEngineIndex, 
            int regularEngineIndex,
            ISlotSwitcherConfig switchConfig)
        {

            ReelEngines = reelEngines;
            SlotScene = slotScene;
            RespinCounterPanel = respinCounterPanel;
            AnimEngineIndex = animEngineIndex;
            RegularEngineIndex = regularEngineIndex;
            SwitchConfig = switchConfig;
        }

        public override void Initialize()
        {
            // The regular controller is added first, with one control node and the single engine
            // at RegularEngineIndex.
            ActivationControllers.Add(
                new Slot137SlotActivationController(
                    SwitchConfig.RegularSlotMode,
                    SlotScene.FindById<Monosyne.Scene.V3.ControlNode>(RegularSlotName).GetArray(),
                    ReelEngines[RegularEngineIndex].GetArray(),
                    RegularSlotShowStateName,
                    RegularSlotHideStateName));

            ActivationControllers.Add(
                new Slot137SlotActivationController(
                    SwitchConfig.RespinSlotMode,
                    SlotScene.FindById<Monosyne.Scene.V3.ControlNode>(RespinSlotName).GetArray(),
                    ReelEngines.Where((i, idx) => idx != RegularEngineIndex && idx != AnimEngineIndex).ToList(),
                    RespinSlotShowStateName,
                    RespinSlotHideStateName));

        }

        /// <summary>
        /// Every switch goes through ModifySwitchAction, so subclasses can change the result there.
        /// </summary>
        public override AbstractIntervalAction GetSwitchAction(int mode)
        {
            var baseAction = base.GetSwitchAction(mode);
            return ModifySwitchAction(baseAction, mode);
        }

        protected virtual AbstractIntervalAction ModifySwitchAction(AbstractIntervalAction baseAction, int mode)
        {
            // Switches to any mode other than regular return the base action unchanged.
            if (mode != SwitchConfig.RegularSlotMode)
                return baseAction;
            // Inside the sequence, Hide runs only after the base switch action has finished.
            return new SequenceInterval(baseAction, new FuncIntervalAction(RespinCounterPanel.Hide));
        }
    }
}
