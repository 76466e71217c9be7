/*
 * Checks an event name against four rules in order: not null, not empty, no leading whitespace or
 * hyphen, at most 40 characters. It throws ArgumentException at the first rule broken, and a valid
 * name returns without effect.
 */
using System;

namespace Facebook.Common
{
    public class AppEventValidator
	{
        /// <summary>
        /// Validates the name and throws.
        /// </summary>
        /// <param name="name">The event name.</param>
        public void ValidateNameAndThrow(string name)
        {
            if (name == null)
            {
                throw new ArgumentException("Event name should not be null");
            }

            // Must run before the first-character check, which reads index 0.
            if (name.Length == 0)
            {
                throw new ArgumentException("Event name should not be empty");
            }

            if (char.IsWhiteSpace(name, 0) || name[0] == '-')
            {
                throw new ArgumentException("Event name must not have a space or hyphen as the first character");
            }

            if (name.Length > 40)
            {
                throw new ArgumentException("Event names should be 40 characters or less");
            }
        }
	}
}
