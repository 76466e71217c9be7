/*
 * Event argument types published during the free-spins flow, grouped by phase: recovery, start,
 * update and end. Base carries the current count, the total count and the amount. Types that
 * implement IFreeSpinMode expose a mode id that can be changed after construction. The obsolete
 * Start and End types also carry an Awaiter through IAwaitEvent, and OldFreeSpins carries one
 * without that interface.
 */
using Monosyne.Tools.AsyncAndAwait;

namespace TelmeRia.Core.EventArgs {
    namespace FreeSpins {
        /// <summary>
        /// The protected constructor means Base is only ever created through one of its subclasses.
        /// </summary>
        public class Base {
            public int CurrentFreeSpins { get; }
            public int TotalFreeSpins { get; }
            public double FreeSpinsAmount { get; }

            protected Base(int currentFreeSpins, int totalFreeSpins, double freeSpinsAmount) {
                CurrentFreeSpins = currentFreeSpins;
                TotalFreeSpins = totalFreeSpins;
                FreeSpinsAmount = freeSpinsAmount;
            }
        }

        /// <summary>
        /// Unlike Started, Recovery also carries IncreasingFreeSpinMultiplier and has a settable
        /// mode id through IFreeSpinMode.
        /// </summary>
        public class Recovery : Base, IFreeSpinMode {
            public int FreeSpinModeId { get; set; }
            public int IncreasingFreeSpinMultiplier { get; set; }

            public Recovery(int currentFreeSpins, int totalFreeSpins, double freeSpinsAmount, int freeSpinModeId, int increasingFreeSpinMultiplier) : base(currentFreeSpins, totalFreeSpins, freeSpinsAmount) {
                FreeSpinModeId = freeSpinModeId;
                IncreasingFreeSpinMultiplier = increasingFreeSpinMultiplier;
            }
        }

        public class Started : Base {
            public int FreeSpinModeId { get; }

            public Started(int currentFreeSpins, int totalFreeSpins, double freeSpinsAmount, int freeSpinModeId)
                : base(currentFreeSpins, totalFreeSpins, freeSpinsAmount) {
                FreeSpinModeId = freeSpinModeId;
            }
        }

        [System.Obsolete("Don't use this IAwaitEvent events ")]
        public class Start : Base, IFreeSpinMode, IAwaitEvent {
            public Awaiter Awaiter { get; }
            public int FreeSpinModeId { get; set; }

            /// <summary>
            /// Start accepts freeSpinsAmount as an int, which is widened to the double that Base
            /// stores.
            /// </summary>
            public Start(Awaiter awaiter, int currentFreeSpins, int totalFreeSpins, int freeSpinsAmount, int freeSpinModeId) : base(currentFreeSpins,
                totalFreeSpins, freeSpinsAmount) {
                Awaiter = awaiter;
                FreeSpinModeId = freeSpinModeId;
            }
        }

        /// <summary>
        /// Carries no data; the event type alone signals that free spins have ended.
        /// </summary>
        public class Ended {
        }

        [System.Obsolete("Don't use this IAwaitEvent events ")]
        public class End : IFreeSpinMode, IAwaitEvent {
            public Awaiter Awaiter { get; }
            public double WinAmount { get; }
            public int TotalFreeSpins { get; }
            public int FreeSpinModeId { get; set; }

            public End(Awaiter awaiter, double winAmount, int totalFreeSpins, int freeSpinModeId) {
                Awaiter = awaiter;
                WinAmount = winAmount;
                TotalFreeSpins = totalFreeSpins;
                FreeSpinModeId = freeSpinModeId;
            }
        }

        /// <summary>
        /// Has no constructor arguments, so the mode id is set through the property after creation.
        /// </summary>
        public class UpdateMode : IFreeSpinMode {
            public int FreeSpinModeId { get; set; }
        }

        public class UpdateCount : Base {
            public int IncreasingFreeSpinMultiplier { get; }

            /// <summary>
            /// FreeSpinsAmount is not passed in but derived as total minus current; for example,
            /// total 10 and current 3 give 7. The multiplier defaults to 0 when omitted.
            /// </summary>
            public UpdateCount(int currentFreeSpins, int totalFreeSpins, int increasingFreeSpinMultiplier = 0) : base(currentFreeSpins, totalFreeSpins,
                totalFreeSpins - currentFreeSpins) {
                IncreasingFreeSpinMultiplier = increasingFreeSpinMultiplier;
            }
        }

        /// <summary>
        /// The setter allows code that handles these events to read or rewrite the mode id through
        /// this interface, whatever the concrete event type.
        /// </summary>
        public interface IFreeSpinMode {
            int FreeSpinModeId { get; set; }
        }

        /// <summary>
        /// Count is a readonly field fixed at construction, while FreeSpin is a public mutable
        /// field that any holder can change.
        /// </summary>
        public class OldFreeSpins {
            public readonly long Count;

            public bool FreeSpin;

            public int FreeSpinModeId { get; set; }

            public Awaiter Awaiter { get; }

            public OldFreeSpins(Awaiter awaiter, long count, bool freeSpin, int freeSpinModeId) {
                Awaiter = awaiter;
                Count = count;
                FreeSpin = freeSpin;
                FreeSpinModeId = freeSpinModeId;
            }
        }
    }
}
