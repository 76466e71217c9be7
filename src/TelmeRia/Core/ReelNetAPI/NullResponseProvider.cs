namespace TelmeRia.Core.ReelNetAPI
{
	/// <summary>
	/// Null provider which returns null as a response instead of exceptions when a game-code asks for response.
	/// </summary>
	public class NullResponseProvider<TResponse> : IResponseProvider<TResponse> where TResponse : class
	{
		/// <summary>
		/// Both properties have no setter or initialiser, so they always stay null.
		/// </summary>
		public TResponse Current { get; }
		public TResponse Previous { get; }
	}
}
