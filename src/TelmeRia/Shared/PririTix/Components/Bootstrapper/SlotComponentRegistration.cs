/*
 * Holds one component registration as a type, an ordered list of constructor arguments and an
 * optional name, and turns those arguments into Autofac positional parameters; a null or empty
 * name counts as an unnamed registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Core;

namespace TelmeRia.Shared.PririTix.Components.Bootstrapper
{
    public class SlotComponentRegistration
    {
        public Type ComponentType { get; }
        public IList<object> ComponentParameters { get; }
        public string ComponentName { get; }

        public bool IsNameRegistration => !string.IsNullOrEmpty(ComponentName);

        public SlotComponentRegistration(Type componentType, IList<object> componentParameters, string componentName = "")
        {
            ComponentType = componentType;
            ComponentParameters = componentParameters;
            ComponentName = componentName;
        }

        /// <summary>
        /// Each argument becomes a PositionalParameter keyed by its list index, so for the
        /// arguments ("a", 5) "a" binds to constructor parameter 0 and 5 to parameter 1.
        /// </summary>
        public IEnumerable<Parameter> ComponentParameterSequence =>
            ComponentParameters.Select((parameter, index) => new PositionalParameter(index, parameter));
    }
}
