using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// Clears the substitute wilds of the last spin when the game state machine makes its next request: the
    /// wild activator hides a stopped icon and lays a substitute (an entity marked "SubstituteAnim") over it,
    /// so the substitutes are removed and the stopped icons shown again before the reels spin.
    /// </summary>
    public class GameStateMachineSubstituteWildComponent : SlotComponent
    {
        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.MakeRequest.Entering += ClearSubstitutes;
        }

        public override void Unsubscribe()
        {
            GameStateMachine.MakeRequest.Entering -= ClearSubstitutes;
            base.Unsubscribe();
        }

        private void ClearSubstitutes()
        {
            var engine = MachineEnvironment.ReelEngine;
            engine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
            for (var reel = 0; reel < engine.ReelConfig.ReelCount; reel++)
            {
                for (var line = 0; line < engine.ReelConfig.LineCount; line++)
                {
                    var entity = engine.GetStopedEntity(reel, line);
                    if (entity != null)
                        engine.SetVisible(entity, true);
                }
            }
        }
    }
}
