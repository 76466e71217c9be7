namespace TelmeRia.Core.ReelNetAPI
{
	/// <summary>
	/// A fallback provider using another provider in case when the data in the first one is not available.
	/// There would be the null returned in case when both providers do not know real response.
	/// </summary>
	public class FallBackResponseProvider<TResponse> : IResponseProvider<TResponse> where TResponse : class
	{
		private readonly IResponseProvider<TResponse> _originalResponseProvider;
		private readonly IResponseProvider<TResponse> _fallbackResponseProvider;

		public FallBackResponseProvider(IResponseProvider<TResponse> originalResponseProvider, IResponseProvider<TResponse> fallbackResponseProvider)
		{
			_originalResponseProvider = originalResponseProvider;
			_fallbackResponseProvider = fallbackResponseProvider;
		}

		/// <summary>
		/// The fallback is read only when the original gives null, so a non-null original answer
		/// always wins.
		/// </summary>
		public TResponse Current
		{
			get
			{
				var respose = _originalResponseProvider.Current;

				if (!(respose is null))
				{
					return respose;
				}

				return _fallbackResponseProvider.Current;
			}
		}

		/// <summary>
		/// Checked separately from Current, so Previous may come from the other provider than
		/// Current does.
		/// </summary>
		public TResponse Previous
		{
			get
			{
				var previousResponse = _originalResponseProvider.Previous;

				if (!(previousResponse is null))
				{
					return previousResponse;
				}

				return _fallbackResponseProvider.Previous;
			}
		}
	}
}
