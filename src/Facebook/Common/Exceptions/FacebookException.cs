/*
 * Exception family rooted at FacebookException, so a single catch covers every case.
 * FacebookUserChangedException derives from FacebookUnauthorizedCallException, so a handler for
 * the latter also receives the former. Message-only subclasses pass their text straight to the
 * base.
 */
using System;
using System.Collections.Generic;

namespace Facebook.Common.Exceptions
{
    public class FacebookException : Exception
    {
        public FacebookException()
        { }

        public FacebookException(string message)
            : base(message)
        { }

        /// <summary>
        /// Reuses the inner exception's message and keeps it as InnerException. A null argument
        /// throws NullReferenceException when Message is read.
        /// </summary>
        public FacebookException(Exception ex)
            : base(ex.Message, ex)
        { }
    }

    public class FacebookNoInternetException : FacebookException
    {
        /// <summary>
        /// The status code text becomes the exception message.
        /// </summary>
        public FacebookNoInternetException(string statusCode)
            : base(statusCode) { }

        public FacebookNoInternetException(Exception ex)
            : base(ex) { }
    }

    public class FacebookNoPermissionException : FacebookException
    {
        public IEnumerable<string> Permissions { get; private set; }

        /// <summary>
        /// The message is the permissions joined by commas, so ("email", "user_friends") gives
        /// "email,user_friends". Permissions holds the same array.
        /// </summary>
        public FacebookNoPermissionException(params string[] permissions)
            : base(string.Join(",", permissions))
        {
            Permissions = permissions;
        }
    }

    public class FacebookUnauthorizedCallException : FacebookException
    {
        public FacebookUnauthorizedCallException()
        {}

        public FacebookUnauthorizedCallException(string message)
            : base(message)
        {}
    }

    public class FacebookUserChangedException : FacebookUnauthorizedCallException
    {
        public FacebookUserChangedException()
        {}

        public FacebookUserChangedException(string message)
            : base(message)
        {}
    }

    public class FacebookUserCancelledException : FacebookException
    {
        public FacebookUserCancelledException(string message)
            : base(message)
        {}
    }

}
