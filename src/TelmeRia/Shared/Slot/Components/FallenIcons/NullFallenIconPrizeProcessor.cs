namespace TelmeRia.Shared.Slot.Components.FallenIcons
{
	using System.Collections.Generic;
	using System.Threading;
	using System.Threading.Tasks;

	/// <summary>
	/// Prize processor that only collects the prize of an icon
	/// </summary>
	public class NullFallenIconPrizeProcessor : IFallenIconPrizeProcessor
	{
		/// <summary>
		/// List of processable types
		/// </summary>
		private readonly IList<int> _prizeTypes;

		/// <inheritdoc />
		public NullFallenIconPrizeProcessor(IList<int> prizeTypes)
		{
			this._prizeTypes = prizeTypes;
		}

		/// <inheritdoc />
		public bool CanProcessType(int prizeType)
		{
			// Accepts every prize type whatever the list holds, so it must be the last processor
			// given to the provider.
			return true;
		}

		/// <inheritdoc />
		public Task ProcessAsync(IFallenIcon icon, CancellationToken token)
		{
			// Collects the prize synchronously and finishes at once, with no animation to wait
			// for.
			icon.CollectPrize();

			return Task.CompletedTask;
		}
	}
}
