/*
 * Forwards each IIconEnumerator call, whether it sets initial reels, spun reels or win data or
 * reads icons, to the enumerator the environment holds at that moment.
 */
using ReelsEngine;
using System.Collections.Generic;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the machine's icon enumerator: every call goes to the enumerator the environment holds when it is made.
    /// </summary>
    public class IconEnumeratorDecoratorComponent : EnvironmentComponent, IIconEnumerator
    {
        /// <summary>
        /// Read on every call and never cached; if the environment's enumerator is null, every
        /// member throws NullReferenceException.
        /// </summary>
        private IIconEnumerator Enumerator => MachineEnvironment.IconEnumerator;

        public void SetInitialReels(List<List<int>> initialReels) => Enumerator.SetInitialReels(initialReels);

        public void SetSpinedReels(List<List<int>> spinedReels) => Enumerator.SetSpinedReels(spinedReels);

        public int GetNext(int reelIndex, uint entityEnumerationIndex) => Enumerator.GetNext(reelIndex, entityEnumerationIndex);

        public int GetInitial(int reelIndex, uint entityEnumerationIndex) => Enumerator.GetInitial(reelIndex, entityEnumerationIndex);

        public void SetWinTapes(int reel, IEnumerable<int> tapes) => Enumerator.SetWinTapes(reel, tapes);

        public void SetWinIndex(int reel, int line, int winIndex) => Enumerator.SetWinIndex(reel, line, winIndex);

        public void SetMappedWinIndex(int reel, int line, uint enumerationId) => Enumerator.SetMappedWinIndex(reel, line, enumerationId);
    }
}
