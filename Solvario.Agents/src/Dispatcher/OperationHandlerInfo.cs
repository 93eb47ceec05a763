/*
 * Carries the result and progress types of an operation handler in addition to the base
 * HandlerInfo data, because OperationHandler<,,> and the delegate types need them as type
 * arguments. OnCreateHandler binds the method as Func<T, TResult>, or as Func<T, Task<TResult>>
 * when it is async. Activator then picks the matching OperationHandler constructor.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace Solvario.Agents.Dispatcher
{
    internal sealed class OperationHandlerInfo : HandlerInfo
    {
        public OperationHandlerInfo(MethodInfo methodInfo, ParameterInfo parameterInfo, Boolean isAsync, Type resultType, Type progressType) 
            : base(methodInfo, parameterInfo, isAsync)
        {
            Verify.NotNull(resultType, "resultType");
            Verify.NotNull(progressType, "progressType");

            ResultType = resultType;
            ProgressType = progressType;
        }

        public Type ResultType { get; private set; }
        public Type ProgressType { get; private set; }

        protected override IHandler OnCreateHandler(Object target)
        {
            return _CreateOperationHandler(IsAsync ? _CreateDelegateToAsyncHandler(target) : _CreateDelegateToHandler(target));
        }

        private IHandler _CreateOperationHandler(Delegate callback)
        {
            var definitionType = typeof(OperationHandler<,,>);
            // For example, a parameter type Foo with ResultType Int32 and ProgressType Double
            // closes to OperationHandler<Foo, Int32, Double>. That requires Foo to derive from
            // Operation<Int32, Double>; otherwise MakeGenericType throws.
            var handlerType = definitionType.MakeGenericType(MessageType, ResultType, ProgressType);

            return (IHandler)Activator.CreateInstance(handlerType, callback);
        }

        private Delegate _CreateDelegateToHandler(Object target)
        {
            var definitionType = typeof(Func<,>);
            var handlerType = definitionType.MakeGenericType(MessageType, ResultType);

            return Delegate.CreateDelegate(handlerType, target, MethodInfo);
        }

        private Delegate _CreateDelegateToAsyncHandler(Object target)
        {
            var taskResultType = typeof(Task<>);
            // For ResultType Int32 this yields Task<Int32>, so the async method's return type must
            // fit Task<Int32> for CreateDelegate to bind.
            var genericTaskResultType = taskResultType.MakeGenericType(ResultType);

            var definitionType = typeof(Func<,>);
            var handlerType = definitionType.MakeGenericType(MessageType, genericTaskResultType);

            return Delegate.CreateDelegate(handlerType, target, MethodInfo);
        }
    }
}
