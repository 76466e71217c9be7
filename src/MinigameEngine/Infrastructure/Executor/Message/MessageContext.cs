/*
 * Resolves expressions against a round message. Text without a {name} placeholder is returned
 * unchanged. Otherwise the named property is read from the message and either returned alone or
 * spliced back into the surrounding text. Primitives, strings and decimals yield one value, and
 * any other enumerable yields a deferred sequence with one result per element. The EvalAs helpers
 * present that result as a string or a sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Infrastructure.Executor.Message
{
    public class MessageContext
    {
        public readonly IRoundMessage Message;

        public MessageContext(IRoundMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }
            Message = message;
        }

        public object Eval(string expression, Func<object, object> toString = null)
        {
            // Null, empty, or text without an opening brace before a closing one passes through
            // unchanged.
            if (string.IsNullOrEmpty(expression) || !expression.ContainsCurlyBraces())
            {
                return expression;
            }

            // The default formatter returns the value itself.
            toString = toString ?? (x => x);

            string paramName = expression.GetStringBetweenCurlyBraces();
            string paramNameWithCurlyBraces = paramName.WrappedWithCurlyBraces();

            // Only the first placeholder is resolved; a null property value counts as missing and
            // throws.
            object result = Message.GetPropertyValue(paramName);
            if (result == null)
                throw new MissingParameterException(paramName);
            
            object resultObject = result;

            // An expression that is exactly one placeholder returns the formatted value as an
            // object. Otherwise the placeholder text is replaced: "Win {amount}" with amount 50
            // gives "Win 50".
            Func<object, object> format =
                expression.JustParameterInCurlyBraces()
                    ? toString
                    : x => expression.Replace(paramNameWithCurlyBraces, toString(x).ToString());

            Type resultType = resultObject.GetType();
            if (resultType.GetTypeInfo().IsPrimitive || resultType == typeof(string) || resultType == typeof(decimal))
            {
                return format(resultObject);
            }

            // A non-scalar enumerable is mapped element by element through a deferred Select; any
            // other object is returned without formatting.
            var collection = resultObject as IEnumerable;
            return collection?.Cast<object>().Select(format) ?? resultObject;
        }

        public IEnumerable EvalAsEnumerable(string expression, Func<object, object> format = null)
        {
            var result = Eval(expression, format);
            IEnumerable enumerable = result as IEnumerable;
            // Strings are enumerable as characters, so they are wrapped like any single value.
            if (enumerable != null && result.GetType() != typeof(string))
            {
                return enumerable;
            }
            return new[] { result };
        }

        public string EvalAsString(string expression, Func<object, object> format = null)
        {
            var result = Eval(expression, format);
            return result.ToString();
        }

        public IEnumerable<T> EvalAsEnumerable<T>(string expression, Func<object, object> format = null)
        {
            // Cast<T> does no conversion, so elements must already be of type T.
            return EvalAsEnumerable(expression, format).Cast<T>();
        }
    }

    /// <summary>
    /// Thrown by Eval when a placeholder's property resolves to null; ParamName holds the
    /// placeholder name.
    /// </summary>
    public class MissingParameterException : Exception
    {
        private readonly string _parameterName;

        public MissingParameterException(string parameterName)
            : base($"Required parameter: {parameterName}")
        {
            _parameterName = parameterName;
        }

        public MissingParameterException(string parameterName, string message)
            : base($"{message}. Required parameter: {parameterName}")
        {
            _parameterName = parameterName;
        }

        public string ParamName => _parameterName;
    }
}
