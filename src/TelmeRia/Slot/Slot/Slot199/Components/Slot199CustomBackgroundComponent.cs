/*
 * Keeps the background of the "respin_slot" scene node in step with the current game zone and
 * color scheme by posting named events to its state machine. Each event name is built by
 * formatting a naming-convention pattern with strings looked up by game zone and by game stage in
 * two configuration dictionaries. When the game initializes, it posts the static state for the
 * active zone. A ChangeBackgroundColorEvent posts the static state for the next zone, and an
 * AdditionalLineReceivedEvent plays a transition from the active zone to the next one. Initialize
 * must run before any of these, because it finds the node and creates the action launcher.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using TelmeRia.Slot.Components;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
    internal class Slot199CustomBackgroundComponent : ListenerSlotComponent, IListener<ChangeBackgroundColorEvent>,
        IListener<AdditionalLineReceivedEvent>
    {
        /// <summary>
        /// Maps a game zone number to the text inserted into background event names; a zone missing
        /// from this map makes the lookups below throw KeyNotFoundException.
        /// </summary>
        private readonly IReadOnlyDictionary<int, string> _activeGameZonesBackgroundsDictionary;
        /// <summary>
        /// Maps a GameStage value to the color scheme text used in event names; it is looked up the
        /// same way, so an unknown stage also throws.
        /// </summary>
        private readonly IReadOnlyDictionary<int, string> _colorSchemeFormats;
        private readonly ISlot199BackgroundComponentNameConvention _nameConvention;
        private readonly int _regularEngineIndex;
        private ControlNode _backgroundGameComponent;
        /// <summary>
        /// Read from CurrentResponse on every access, so both zone properties reflect whichever
        /// response is current at call time.
        /// </summary>
        private int ActiveGameZone => CurrentResponse.GetActiveGameZone(_regularEngineIndex);
        private int NextGameZone => CurrentResponse.GetNextGameZoneFeature(_regularEngineIndex);
        /// <summary>
        /// Created in Initialize and disposed in Deinitialize; the null-conditional dispose covers
        /// a Deinitialize with no prior Initialize.
        /// </summary>
        private ActionLauncher _actionLauncher;

        public Slot199CustomBackgroundComponent(ISlot199BackgroundComponentNameConvention nameConvention,
            Slot199ConfigValues slotConfigValues,
            Slot199Config baseConfig)
        {
            _nameConvention = nameConvention;
            _regularEngineIndex = baseConfig.RegularEngineIndex;

            _colorSchemeFormats = slotConfigValues.ColorSchemeFormats;
            _activeGameZonesBackgroundsDictionary = slotConfigValues.ActiveGameZonesBackgroundDictionary;
        }

        public override void Initialize()
        {
            _backgroundGameComponent = MachineEnvironment.SlotScene.FindById<ControlNode>("respin_slot");
            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse, MachineEnvironment.CancellationTokenSource);
        }

        public override void Deinitialize()
        {
            _actionLauncher?.Dispose();
            base.Deinitialize();
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.Entered += OnRestoreGame;
        }

        private void OnRestoreGame()
        {
            // The handler detaches itself on first entry, so the restore runs once per
            // subscription.
            GameStateMachine.InitGame.Entered -= OnRestoreGame;
            ChangeBackgroundState(ActiveGameZone, CurrentResponse.GameStage);
        }

        public override void Unsubscribe()
        {
            // GameStateMachine may be null at unsubscribe time, so the detach is guarded.
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.Entered -= OnRestoreGame;
            }

            base.Unsubscribe();
        }

        private void ChangeBackgroundState(int activeGameZone, int colorScheme)
        {
            var activeGameZoneString = _activeGameZonesBackgroundsDictionary[activeGameZone];
            var colorSchemeString = _colorSchemeFormats[colorScheme];
            // StaticBackgroundFormat receives the color scheme as {0} and the zone text as {1}.
            var eventId =
                string.Format(_nameConvention.StaticBackgroundFormat, colorSchemeString, activeGameZoneString);
            _backgroundGameComponent.PostStateMachineEvent(eventId);
        }

        public void Handle(ChangeBackgroundColorEvent message)
        {
            ChangeBackgroundState(NextGameZone, CurrentResponse.GameStage);
        }

        public async void Handle(AdditionalLineReceivedEvent message)
        {
            // The transition runs from the zone active now to the zone the response announces
            // next.
            var action = GetTransformationAction(ActiveGameZone, NextGameZone, CurrentResponse.GameStage);
            await _actionLauncher.StartActionAsync(action);
        }

        private AbstractIntervalAction GetTransformationAction(int currentGameZone, int nextGameZone, int colorScheme)
        {
            // Only a rise in zone plays a transition; for example, active 1 and next 2 formats
            // DynamicBackgroundFormat with the scheme, zone 1's text and zone 2's text. An equal
            // or lower zone returns a zero-length empty action, so the awaited call finishes at
            // once and the background stays unchanged.
            if (nextGameZone > currentGameZone)
            {
                var activeGameZoneFrom = _activeGameZonesBackgroundsDictionary[currentGameZone];
                var activeGameZoneTo = _activeGameZonesBackgroundsDictionary[nextGameZone];
                var colorSchemeString = _colorSchemeFormats[colorScheme];
                var transformationEvent = string.Format(_nameConvention.DynamicBackgroundFormat, colorSchemeString,
                    activeGameZoneFrom, activeGameZoneTo);
                return _backgroundGameComponent.PostStateMachineEventAndWait(transformationEvent);
            }

            return new EmptyIntervalAction(0);
        }
    }
}
