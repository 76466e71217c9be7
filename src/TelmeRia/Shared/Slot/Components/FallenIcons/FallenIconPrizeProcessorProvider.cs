namespace TelmeRia.Shared.Slot.Components.FallenIcons
{
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Provides the prize processor for a prize type
	/// </summary>
	public class FallenIconPrizeProcessorProvider : IFallenIconPrizeProcessorProvider
	{
		/// <summary>
		/// List of prize processors
		/// </summary>
		private readonly IList<IFallenIconPrizeProcessor> _processoers;

		/// <inheritdoc />
		public FallenIconPrizeProcessorProvider(IList<IFallenIconPrizeProcessor> processors)
		{
			this._processoers = processors;
		}

		/// <inheritdoc />
		public IFallenIconPrizeProcessor GetProcessor(int prizeType)
		{
			// First throws when no processor accepts the type, and list order decides ties, so a
			// catch-all processor must come last or it hides every later one.
			return this._processoers.First(i => i.CanProcessType(prizeType));
		}
	}
}
