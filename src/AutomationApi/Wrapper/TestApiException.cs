/*
 * Defines the test API's exception family: a base class carrying a message, and two subclasses
 * whose messages quote the XPath. One reports the match count when a selection does not return
 * exactly one element. The other names the gesture that failed because the element's touch area is
 * empty.
 */
namespace AutomationApi.Wrapper
{
    using System;

    /// <summary>
    ///     The exception that is thrown when a MonosyneTestApi method fail.
    /// </summary>
    public class TestApiException : Exception
    {
        public TestApiException(string message) : base(message)
        {
        }
    }

    public class ExpectedOneElementException : TestApiException
    {
        public ExpectedOneElementException(string xpath, int count) : base($"For '{xpath}' found {count} elements, expected one.")
        {
        }
    }

    public class EmptyTouchAreaException : TestApiException
    {
        public EmptyTouchAreaException(string xpath, string gesture) : base($"Could not perform gesture '{gesture}' with element found for xpath:'{xpath}' - touch area is empty")
        {
        }
    }
}
