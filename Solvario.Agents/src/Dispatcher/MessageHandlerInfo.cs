/*
 * Builds a MessageHandler for a validated message handler method by closing MessageHandler<> over
 * the parameter type. The method is bound to the target as Action<T>, or as Func<T, Task> when it
 * is async. The runtime type of that delegate decides which MessageHandler constructor Activator
 * calls.
 */
using Solvario.Agents.Dispatcher;
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace Solvario.Agents.Dispatcher
{
    internal sealed class MessageHandlerInfo : HandlerInfo
    {
        public MessageHandlerInfo(MethodInfo methodInfo, ParameterInfo parameterInfo, Boolean isAsync)
            : base(methodInfo, parameterInfo, isAsync)
        {
        }

        protected override IHandler OnCreateHandler(Object target)
        {
            return _CreateMessageHandler(IsAsync ? _CreateDelegateToAsyncHandler(target) : _CreateDelegateToHandler(target));
        }

        private IHandler _CreateMessageHandler(Delegate callback)
        {
            var definitionType = typeof(MessageHandler<>);
            var handlerType = definitionType.MakeGenericType(MessageType);

            return (IHandler)Activator.CreateInstance(handlerType, callback);
        }

        private Delegate _CreateDelegateToHandler(Object target)
        {
            var definitionType = typeof(Action<>);
            var handlerType = definitionType.MakeGenericType(MessageType);

            // Binding happens once per dispatcher. The target becomes the delegate's Target, from
            // which MessageHandler later reads the agent.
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
