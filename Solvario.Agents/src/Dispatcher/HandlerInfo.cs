/*
 * Describes one validated handler method: its MethodInfo, its single parameter, whether it is
 * async, and the execution mode and parallelism read from its attributes. Subclasses turn it into
 * an IHandler bound to an agent instance through OnCreateHandler.
 */
using Solvario.Agents.Dispatcher;
using System;
using System.Reflection;

namespace Solvario.Agents.Dispatcher
{
    internal abstract class HandlerInfo
    {
        public MethodInfo MethodInfo { get; private set; }
        public ParameterInfo ParameterInfo { get; private set; }
        public Boolean IsAsync { get; private set; }
        public Type MessageType { get { return ParameterInfo.ParameterType; } }

        /// <summary>
        /// Read from the method's attributes anew on every access, with Exclusive passed as the
        /// fallback mode.
        /// </summary>
        public ExecutionMode ExecutionMode 
        { 
            get 
            {
                return ExecutionModeAttribute.GetExecutionMode(MethodInfo, Solvario.Agents.ExecutionMode.Exclusive); 
            } 
        }

        /// <summary>
        /// Follows the same pattern, with NoParallelism passed as the fallback.
        /// </summary>
        public Int32 ParallelismLevel 
        { 
            get
            {
                return ParallelismLevelAttribute.GetParallelismLevel(MethodInfo, Solvario.Agents.ParallelismLevel.NoParallelism);
            } 
        }

        public IHandler CreateHandler(Object target)
        {
            return OnCreateHandler(target);
        }

        protected HandlerInfo(MethodInfo methodInfo, ParameterInfo parameterInfo, Boolean isAsync)
        {
            Verify.NotNull(methodInfo, "methodInfo");
            Verify.NotNull(parameterInfo, "parameterInfo");

            MethodInfo = methodInfo;
            ParameterInfo = parameterInfo;
            IsAsync = isAsync;
        }

        protected abstract IHandler OnCreateHandler(Object target);
    }
}
