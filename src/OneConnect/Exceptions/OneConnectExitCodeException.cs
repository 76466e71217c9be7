/*
 * Exception carrying an exit code and an optional description, both exposed as readonly fields.
 */
namespace OneConnect.Exceptions
{
	public class OneConnectExitCodeException : OneConnectException
	{
		public readonly string Code;
		public readonly string Description;

		/// <summary>
		/// The message always has the form "code : description"; with no description it ends in " :
		/// " followed by nothing.
		/// </summary>
		public OneConnectExitCodeException(string code, string message = null) : base($"{code} : {message}")
		{
			Code = code;
			Description = message;
		}
	}
}
