/*
 * Carries the missing permission names and lists them, comma-separated, in the exception message.
 */
using System;

namespace UserService.Exceptions
{
	public class MissingFacebookPermissionsException : Exception
	{
		public string[] Permissions { get; }

		public MissingFacebookPermissionsException(string[] permissions)
			: base("Missing facebook permissions: " + string.Join(", ", permissions))
		{
			this.Permissions = permissions;
		}
	}
}
