/*
 * Finds the agent handler methods of a type by reflection and caches the resulting HandlerInfo
 * array per type. Inspect walks the type and each of its base types and lists every non-abstract
 * instance method declared at that level. Each method is offered to three HandlerInspector objects
 * in a fixed order, and the first one that returns a HandlerInfo claims it. Methods that no
 * inspector accepts are left out.
 */
using Solvario.Agents.Dispatcher;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Solvario.Agents.Dispatcher
{
    internal static class AgentInspector
    {
        public static HandlerInfo[] Inspect(Type targetType)
        {
            Verify.NotNull(targetType, "targetType");

            // GetOrAdd may run the factory more than once when two threads ask for the same new
            // type at the same time, but the dictionary keeps one array and every caller receives
            // that array.
            return sCache.GetOrAdd(targetType, type => _GetHandlerInfos(type));
        }

        private static HandlerInfo[] _GetHandlerInfos(Type type)
        {
            return _EnumerateHandlerInfos(type).ToArray();
        }

        private static IEnumerable<HandlerInfo> _EnumerateHandlerInfos(Type type)
        {
            // Derived-type handlers come first in the array, followed by base-type handlers; the
            // loop stops after System.Object, whose BaseType is null.
            while (type != null)
            {
                foreach (var handlerInfo in _EnumerateHandlerForSingleType(type))
                    yield return handlerInfo;

                type = type.BaseType;
            }
        }

        private static IEnumerable<HandlerInfo> _EnumerateHandlerForSingleType(Type type)
        {
            // DeclaredOnly keeps each level from repeating methods inherited from its base, which
            // the outer loop visits anyway.
            var bindingFlags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly;
            var methods = type.GetMethods(bindingFlags);

            foreach (var method in methods)
            {
                // Abstract methods have no body to bind a delegate to.
                if (method.IsAbstract == true)
                    continue;

                var handlerInfo = _Inspect(method);
                if (handlerInfo != null)
                    yield return handlerInfo;
            }
        }

        private static HandlerInfo _Inspect(MethodInfo method)
        {
            for (Int32 i = 0; i < sInspectors.Length; ++i)
            {
                var info = sInspectors[i].Inspect(method);
                if (info != null)
                    return info;
            }

            return null;
        }
        
        private static readonly HandlerInspector[] sInspectors = new HandlerInspector[]
        {
            new InformationHandlerInspector(),
            new OperationHandlerInspector(),
            new MessageHandlerInspector(),
        };

        private static readonly HandlerInfoDictionary sCache = new HandlerInfoDictionary();
        
        private sealed class HandlerInfoDictionary : ConcurrentDictionary<Type, HandlerInfo[]>
        {
        }
    }
}
