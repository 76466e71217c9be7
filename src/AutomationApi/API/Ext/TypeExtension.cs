/*
 * Walks a type and its base classes up to object and returns true when one of them equals the
 * given type, using the generic definition for constructed types; e.g. a class deriving from
 * List<int> matches typeof(List<>). Interfaces are not visited.
 */
using System;
using System.Reflection;

namespace AutomationApi.API.Ext
{
    public static class TypeExtension
    {
        public static bool IsSubclassOfRawGeneric(this Type toCheck, Type generic)
        {
            while (toCheck != null && toCheck != typeof (object))
            {
                var cur = toCheck.IsConstructedGenericType ? toCheck.GetGenericTypeDefinition() : toCheck;
                if (generic == cur)
                {
                    return true;
                }
                toCheck = toCheck.GetTypeInfo().BaseType;
            }
            return false;
        }
    }
}
