/*
 * Holds an error code and its description in snake_case-named fields.
 */
namespace OneConnect.Session
{
	internal class ErrorDto
	{
		public string error;
		public string error_description;
	}
}
