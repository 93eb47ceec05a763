/*
 * Shared validation helpers for the attribute-specific inspectors. Each Verify method returns true
 * when its rule holds. Otherwise it writes a Trace warning naming the method, its reflected type
 * and the broken rule, then returns false, so a wrongly declared handler is skipped instead of
 * throwing. IsAsync decides whether the Task rule or the void return rule applies.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Solvario.Agents.Dispatcher
{
    internal abstract class HandlerInspector
    {
        /// <summary>
        /// Returns null when the method is not a handler of this inspector's kind or fails
        /// validation.
        /// </summary>
        public abstract HandlerInfo Inspect(MethodInfo methodInfo);

        protected void ReportInvalidHandler(MethodInfo methodInfo, String message)
        {
            // ReflectedType is the type the method was obtained through; with the DeclaredOnly
            // lookups in AgentInspector, that is the level being inspected.
            var text = String.Format(CultureInfo.InvariantCulture,
                @"*** WARNING: Method '{0}' on type '{1}' is marked as agent handler, but does not comply with the requirements for agent handlers: {2}",
                methodInfo.Name, methodInfo.ReflectedType.FullName, message);
            Trace.TraceWarning(text);
        }

        protected Boolean VerifyNotGeneric(MethodInfo methodInfo)
        {
            // Rejects both open generic method definitions and closed constructed generic methods.
            if (methodInfo.IsGenericMethod == false && methodInfo.IsGenericMethodDefinition == false)
                return true;

            ReportInvalidHandler(methodInfo, @"Methods with generic type parameters are not supported.");
            return false;
        }

        protected Boolean VerifyParameterCount(MethodInfo methodInfo, ParameterInfo[] parameters)
        {
            // A handler takes exactly one parameter, the message; zero parameters, or two or more,
            // fail.
            if (parameters.Length == 1)
                return true;

            ReportInvalidHandler(methodInfo, @"Methods with less or more than one parameter are not supported.");
            return false;
        }

        protected Boolean VerifyIsMessageTypeParameter(MethodInfo methodInfo, ParameterInfo parameter)
        {
            // IsAssignableFrom accepts the base type itself and any type derived from it.
            if (typeof(Message).IsAssignableFrom(parameter.ParameterType) == true)
                return true;

            ReportInvalidHandler(methodInfo, @"The method parameter type is not derived from 'Solvario.Agents.Message'.");
            return false;
        }

        protected Boolean VerifyIsInformationTypeParameter(MethodInfo methodInfo, ParameterInfo parameter)
        {
            if (typeof(Information).IsAssignableFrom(parameter.ParameterType) == true)
                return true;

            ReportInvalidHandler(methodInfo, @"The method parameter type is not derived from 'Solvario.Agents.Information'.");
            return false;
        }

        protected Boolean VerifyIsOperationTypeParameter(MethodInfo methodInfo, ParameterInfo parameter)
        {
            if (typeof(Operation).IsAssignableFrom(parameter.ParameterType) == true)
                return true;

            ReportInvalidHandler(methodInfo, @"The method parameter type is not derived from 'Solvario.Agents.Operation'.");
            return false;
        }

        protected Boolean VerifyVoidReturnType(MethodInfo methodInfo)
        {
            if (methodInfo.ReturnType == typeof(void))
                return true;

            ReportInvalidHandler(methodInfo, @"Methods with return types other than 'System.Void' are not supported.");
            return false;
        }

        protected Boolean VerifyTaskReturnType(MethodInfo methodInfo)
        {
            // Only the non-generic Task is accepted here; a Task<T> return type fails this check.
            if (methodInfo.ReturnType == typeof(Task))
                return true;

            ReportInvalidHandler(methodInfo, @"Async methods with return types other than 'System.Threading.Tasks.Task' are not supported.");
            return false;
        }

        /// <summary>
        /// AsyncStateMachineAttribute marks methods declared with the async keyword. A method that
        /// merely returns Task without async therefore counts as synchronous and then fails the
        /// void return check.
        /// </summary>
        protected Boolean IsAsync(MethodInfo methodInfo)
        {
            return Attribute.IsDefined(methodInfo, typeof(AsyncStateMachineAttribute));
        }
    }
}
