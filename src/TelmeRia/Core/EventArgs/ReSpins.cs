/*
 * Event argument types for the re-spin phases: start, recovery, last and end. Base holds the
 * maximum and current re-spin amounts. Start, Last and End also carry an Awaiter through
 * IAwaitEvent, and Last and End add a win amount.
 */
using Monosyne.Tools.AsyncAndAwait;

namespace TelmeRia.Core.EventArgs {
	namespace ReSpins {
		public class Base {
			public int ReSpinsAmount { get; }
			public int MaxReSpinAmount { get; }

			/// <summary>
			/// The maximum comes first and the current amount second, the reverse of the property
			/// declarations; subclasses pass them through in this order.
			/// </summary>
			protected Base(int maxReSpinAmount, int reSpinsAmount) {
				MaxReSpinAmount = maxReSpinAmount;
				ReSpinsAmount = reSpinsAmount;
			}
		}

		public class Start : Base, IAwaitEvent {
			public Awaiter Awaiter { get; }

			public Start(Awaiter awaiter, int maxReSpinAmount, int reSpinsAmount) : base(maxReSpinAmount, reSpinsAmount) {
				Awaiter = awaiter;
			}
		}

		public class Recovery : Base {
			public Recovery(int maxReSpinAmount, int reSpinsAmount) : base(maxReSpinAmount, reSpinsAmount) {
			}
		}

		public class Last : Base, IAwaitEvent {
			public Awaiter Awaiter { get; }
			public double WinAmount { get; }

			/// <summary>
			/// winAmount defaults to 0 when the caller omits it, unlike End, where the win amount
			/// is required.
			/// </summary>
			public Last(Awaiter awaiter, int maxReSpinAmount, int reSpinsAmount, double winAmount = 0) : base(maxReSpinAmount, reSpinsAmount) {
				Awaiter = awaiter;
				WinAmount = winAmount;
			}
		}

		public class End : Base, IAwaitEvent {
			public Awaiter Awaiter { get; }
			public double WinAmount { get; }

			public End(Awaiter awaiter, int maxReSpinAmount, int reSpinsAmount, double winAmount) : base(maxReSpinAmount, reSpinsAmount) {
				Awaiter = awaiter;
				WinAmount = winAmount;
			}
		}
	}
}
