/*
 * Chooses which reel engines and scene are shown for regular spins and the two free spin modes,
 * and fills the reels with random icons on entering a mode. Initialize builds the switcher and
 * detectors, then picks the starting mode from the restored start response. Start, End and
 * FreeSpinsModeUpdated messages then drive the switches. Each switch sets the bridges so only the
 * one at the mode's index is true, calls the switcher, and broadcasts SlotModeChanged. GetEngineId
 * maps modes to engines 0 and 1, 2 and 3, matching the engines given to each mode.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using Monosyne.Entities;
using Monosyne.Ext.Utils;
using ReelsEngine.Components;
using Slots.Common;
using Slots.Common.Utils;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;

namespace TelmeRia.Slot.Slot.Slot214.Switcher
{
    internal class Slot214SlotSwitcherComponent : ListenerSlotComponent, IListener<Start>, IListener<End>, IListener<Slot214Events.FreeSpinsModeUpdated>
    {
        /// <summary>
        /// An as cast, so this is null when the environment is not multi-engine.
        /// </summary>
        private MultiEngineMachineEnvironment Environment => MachineEnvironment as MultiEngineMachineEnvironment;

        /// <summary>
        /// Indexes into the multi-engine list of the engines shown together in regular spins.
        /// </summary>
        private readonly IList<int> _regularEngineIndexes;
        /// <summary>
        /// Indexed by the SlotMode value; SetSlotMode keeps exactly the matching bridge true.
        /// </summary>
        private readonly IList<ActivityDetectorBridge> _bridges;

        private IActivityEngineDetector _ireneSpinsDetector;
        private IActivityEngineDetector _sherlockSpinsDetector;
        private ISlotSwitcher _slotSwitcher;

        public Slot214SlotSwitcherComponent(IList<int> regularEngineIndexes, 
            IList<ActivityDetectorBridge> bridges)
        {
            _regularEngineIndexes = regularEngineIndexes;
            _bridges = bridges;
        }

        public override void Initialize()
        {
            base.Initialize();

            // These must exist before GetSlotMode and SetSlotMode below read them.
            _slotSwitcher = CreateSlotSwitcher();
            _ireneSpinsDetector = new Slot214IreneSpinsActivityDetector();
            _sherlockSpinsDetector = new Slot214SherlockSpinsActivityDetector();

            // The detectors get null for the previous response; neither reads it.
            var slotMode = GetSlotMode(MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse);
            // Only regular mode is filled with small icons here; a restored free spin mode is
            // switched to without randomizing.
            if (slotMode == SlotMode.RegularSpins)
            {
                RandomizeIcons(StartGameResponse, SlotMode.RegularSpins, Slot214Constants.SmallIconIds);
            }
            SetSlotMode(slotMode);
        }

        /// <summary>
        /// Irene takes priority if both detectors report active, though their mode ids never
        /// overlap. Mode id 0 gives Irene, 1 or 2 gives Sherlock, and any other id, such as 5 or
        /// -1, falls back to RegularSpins.
        /// </summary>
        private SlotMode GetSlotMode(SpinResponse response)
        {
            var slotMode = SlotMode.RegularSpins;

            bool irene = _ireneSpinsDetector.IsActive(response.ViewReels, response, null);
            bool sherlock = _sherlockSpinsDetector.IsActive(response.ViewReels, response, null);

            if (irene || sherlock)
            {
                slotMode = irene ? SlotMode.IreneSpins : SlotMode.SherlockSpins;
            }

            return slotMode;
        }

        private ISlotSwitcher CreateSlotSwitcher()
        {
            // A direct cast, so a non multi-engine environment throws here rather than giving null
            // as Environment does.
            var env = (MultiEngineMachineEnvironment)MachineEnvironment;

            var engines = env.MultiReelEngines.ReelEngines;

            var regCollection = _regularEngineIndexes.Select(x => engines[x]).ToArray();

            var irene = env.SlotScene.FindById<Monosyne.Scene.V3.AbstractNode>(Slot214Constants.IreneSpinsSceneId);
            var sherlock = env.SlotScene.FindById<Monosyne.Scene.V3.AbstractNode>(Slot214Constants.SherlockSpinsSceneId);

            var slotModes = new List<SlotModeInfo>();
            // No scene is attached for regular spins, so Slot214SlotSwitcher builds an
            // engines-only controller for it.
            slotModes.Add(new SlotModeInfo(SlotMode.RegularSpins, regCollection));

            // Irene uses engine 2 and Sherlock engine 3, the same indexes GetEngineId returns.
            // Each scene node is set to "show" when active and "default" when inactive.
            slotModes.Add(new SlotModeInfo(SlotMode.IreneSpins, engines[2]).WithScene(irene, "show", "default"));

            slotModes.Add(new SlotModeInfo(SlotMode.SherlockSpins, engines[3]).WithScene(sherlock, "show", "default"));

            var switcher = new Slot214SlotSwitcher(slotModes);
            switcher.Initialize();
            return switcher;
        }

        /// <summary>
        /// The bridges are updated before the switch, and the broadcast comes last, so
        /// SlotModeChanged listeners see the new engines. For a mode whose value is 1 with three
        /// bridges, they are set to false, true, false.
        /// </summary>
        private void SetSlotMode(SlotMode mode)
        {
            var id = (int) mode;
            for (int i = 0; i < _bridges.Count; i++)
            {
                _bridges[i].SetValue(i == id);
            }

            _slotSwitcher.Switch(id);
            MachineEnvironment.EventAggregator.SendMessage(new Slot214Events.SlotModeChanged(mode));
        }

        public void Handle(Start message)
        {
            PrepareFreeSpins();
        }

        /// <summary>
        /// Passes the End message's win amount to UpdateUserBalance. Then it either continues into
        /// free spins or returns to regular spins with fresh small icons.
        /// </summary>
        public void Handle(End message)
        {
            MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.UpdateUserBalance((long)message.WinAmount, 0));
            // For an End sent on a 0 to 1 switch, the current response has mode 1 and free spins,
            // so Sherlock is prepared. After the last free spin, with none left, the regular
            // layout returns.
            if (CurrentResponse.freeSpinModeId >= 0 && CurrentResponse.FreeSpins.Count > 0)
            {
                PrepareFreeSpins();
            }
            else
            {
                RandomizeIcons(CurrentResponse, SlotMode.RegularSpins, Slot214Constants.SmallIconIds);
                SetSlotMode(SlotMode.RegularSpins);
            }
        }

        /// <summary>
        /// Big icons are rolled only when entering free spins from none or when the mode id
        /// changes. With a previous response holding 3 free spins in mode 1 and a current one in
        /// mode 1, the reels are kept. With no previous response, the mode is set without a reroll.
        /// </summary>
        private void PrepareFreeSpins()
        {
            var slotMode = GetSlotMode(CurrentResponse);
            if (PreviousResponse != null)
            {
                if (PreviousResponse.FreeSpins.Count == 0 || PreviousResponse.freeSpinModeId != CurrentResponse.freeSpinModeId)
                {
                    RandomizeIcons(CurrentResponse, slotMode, Slot214Constants.BigIconIds);
                }
            }
            SetSlotMode(slotMode);
        }

        /// <summary>
        /// Visits every reel and line position of the response's view reels and writes a random
        /// icon from the list into the engine that GetEngineId picks for that mode and reel.
        /// </summary>
        private void RandomizeIcons(SpinResponse response, SlotMode mode, IList<int> icons)
        {
            response.ViewReels.For((reels, reel, line) =>
            {
                SetLineIcon(reel, line, icons.RandomElement(), mode);
            });
        }

        public void Handle(Slot214Events.FreeSpinsModeUpdated message)
        {
            // Mode 2 causes no switch on this message; any other id switches to the mode the
            // current response maps to.
            if (message.ModeId == 2)
            {
                return;
            }
            SetSlotMode(GetSlotMode(CurrentResponse));
        }

        /// <summary>
        /// The icon is written to the DrawableIndex component of the stopped entity. reel % 5 turns
        /// a view column into a column of a five-reel engine: in regular mode, view column 7 goes
        /// to engine 1, column 2.
        /// </summary>
        private void SetLineIcon(int reel, int line, int iconId, SlotMode mode)
        {
            var engine = Environment.MultiReelEngines.ReelEngines[GetEngineId(mode, reel)];
            Index drawableIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            engine.GetStopedEntity(reel % 5, line).Set(drawableIndex, iconId);
        }

        /// <summary>
        /// Regular mode splits the ten view columns between engines 0 and 1 at column 5. Each free
        /// spin mode uses a single engine, and unknown modes fall back to engine 0.
        /// </summary>
        private int GetEngineId(SlotMode mode, int reel)
        {
            switch (mode)
            {
                case SlotMode.RegularSpins:
                    return reel < 5 ? 0 : 1;
                case SlotMode.IreneSpins:
                    return 2;
                case SlotMode.SherlockSpins:
                    return 3;
                default:
                    return 0;
            }
        }
    }

    /// <summary>
    /// One mode's engines and, when WithScene is called, its scene node plus the state names used
    /// while the mode is active or inactive. WithScene returns the same instance so it can be
    /// chained after the constructor.
    /// </summary>
    public class SlotModeInfo
    {
        public SlotMode SlotMode { get; }
        public Monosyne.Scene.V3.AbstractNode SlotScene { get; private set; }
        public string ActiveState { get; private set; }
        public string InactiveState { get; private set; }
        public IList<ReelEngine> ReelEngines { get; }
        
        /// <summary>
        /// The first engine given, or null when none were passed.
        /// </summary>
        public ReelEngine ReelEngine => ReelEngines.FirstOrDefault();
        
        public SlotModeInfo(SlotMode slotMode, params ReelEngine[] reelEngines)
        {
            SlotMode = slotMode;
            ReelEngines = reelEngines.ToList();
        }

        public SlotModeInfo WithScene(Monosyne.Scene.V3.AbstractNode slotScene, string activeState, string inactiveState)
        {
            SlotScene = slotScene;
            ActiveState = activeState;
            InactiveState = inactiveState;
            return this;
        }
    }
}
