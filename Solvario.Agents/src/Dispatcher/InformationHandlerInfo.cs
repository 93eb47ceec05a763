/*
 * Turns a validated information handler method into an InformationHandler closed over the method's
 * parameter type. It binds the method to the given target as Action<T> for synchronous methods or
 * as Func<T, Task> for async ones. Activator then picks the InformationHandler constructor whose
 * parameter matches that delegate type.
 */
using Solvario.Agents.Dispatcher;
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace Solvario.Agents.Dispatcher
{
    internal sealed class InformationHandlerInfo : HandlerInfo
    {
        public InformationHandlerInfo(MethodInfo methodInfo, ParameterInfo parameterInfo, Boolean isAsync)
            : base(methodInfo, parameterInfo, isAsync)
        {
        }

        protected override IHandler OnCreateHandler(Object target)
        {
            return _CreateInformationHandler(IsAsync ? _CreateDelegateToAsyncHandler(target) : _CreateDelegateToHandler(target));
        }

        private IHandler _CreateInformationHandler(Delegate callback)
        {
            var definitionType = typeof(InformationHandler<>);
            var handlerType = definitionType.MakeGenericType(MessageType);

            return (IHandler) Activator.CreateInstance(handlerType, callback);
        }

        private Delegate _CreateDelegateToHandler(Object target)
        {
            var definitionType = typeof(Action<>);
            var handlerType = definitionType.MakeGenericType(MessageType);

            // Delegate.CreateDelegate throws when target is not an instance of the method's
            // declaring type or when the method's signature does not fit the delegate type.
            return Delegate.CreateDelegate(handlerType, target, MethodInfo);
        }

        private Delegate _CreateDelegateToAsyncHandler(Object target)
        {
            var definitionType = typeof(Func<,>);
            var handlerType = definitionType.MakeGenericType(MessageType, typeof(Task));

            return Delegate.CreateDelegate(handlerType, target, MethodInfo);
        }
    }
}
