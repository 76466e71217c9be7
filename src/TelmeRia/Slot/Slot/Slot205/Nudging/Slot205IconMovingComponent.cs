/*
 * Extends the Slot175 icon mover with self-detaching reel-engine subscriptions for a single nudge.
 * StartMovingProcess flags the reel as nudging and spins it in the nudge direction. The first
 * ReelAccelerated event afterwards writes the saved icons as win tapes and corrects the reel, and
 * the next SlotsStoped event clears the nudging flag. The subscribe methods have to be called
 * before StartMovingProcess for the handlers to see these events.
 */
using TelmeRia.Slot.Slot.Slot109;
using TelmeRia.Slot.Slot.Slot175;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot205.Nudging
{
    internal class Slot205IconMovingComponent : Slot175IconMovingComponent
    {
        /// <summary>
        /// The local handler detaches itself on its first call, so each subscription reacts to one
        /// stop only.
        /// </summary>
        public void SubscribeSlotStopAction(Slot175MovingData data)
        {
            ReelEngine.SlotsStoped += OnSlotStoped;

            void OnSlotStoped()
            {
                ReelEngine.SlotsStoped -= OnSlotStoped;
                IconEnumerator.SetNudgingActive(data.Reel, false);
            }
        }

        public void SubscribeCorrectAction(Slot175MovingData data)
        {
            ReelEngine.ReelAccelerated += OnReelAccelerated;

            // The reel argument is ignored, so acceleration of any reel triggers the correction.
            void OnReelAccelerated(int reel)
            {
                // Once Corrected is set, a later acceleration only detaches the handler, so the
                // correction runs at most once per data.
                if (data == null || data.Corrected)
                {
                    ReelEngine.ReelAccelerated -= OnReelAccelerated;
                    return;
                }

                data.Corrected = true;

                IconEnumerator.SetWinTapes(data.Reel, data.ReelIcons);
                CorrectReel(data.Reel, data);
            }
        }

        public void StartMovingProcess(MovingData data)
        {
            // A new vector is built and then scaled by Direction (-1 or 1), leaving the shared
            // Velocity untouched.
            var velocity = new Vector2D(Velocity.X, Velocity.Y);
            IconEnumerator.SetNudgingActive(data.Reel, true);
            velocity *= data.Direction;
            ReelEngine.Start(data.Reel, velocity, 30f);
        }

        protected override void CorrectIndex(int reel, int posInReel, uint enumerationId, int correction)
        {
            // Only positions 0 to 3 are remapped, to enumerationId plus correction. Nothing
            // happens if the enumerator is not a Slot205SymbolEnumerator.
            if (posInReel >= 0 && posInReel < 4)
            {
                var iconEnum = IconEnumerator as Slot205SymbolEnumerator;
                iconEnum?.SetMappedWinIndex(reel, posInReel, (uint) (enumerationId + correction));
            }
        }
    }
}
