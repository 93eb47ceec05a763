/*
 * Decides whether a method marked as an operation handler can handle operations, returning null
 * for any method that fails a check so that it is skipped. The checks run in a fixed order: the
 * attribute, not generic, one parameter, an operation parameter type, the Operation<,> base, and
 * then the return type derived from that base. A method that passes them all yields an
 * OperationHandlerInfo carrying the parameter, the async flag and the result and progress types.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading.Tasks;

namespace Solvario.Agents.Dispatcher
{
    /// <summary>
    /// Accepts only non-generic methods with one parameter derived from Operation&lt;TResult,
    /// TProgress&gt;, returning TResult, or Task of TResult when async.
    /// </summary>
    internal sealed class OperationHandlerInspector : HandlerInspector
    {
        public override HandlerInfo Inspect(MethodInfo methodInfo)
        {
            // An unmarked method is simply not an operation handler, so it is skipped before any
            // check can report it.
            if (OperationHandlerAttribute.IsDefined(methodInfo) == false)
                return null;

            if (VerifyNotGeneric(methodInfo) == false)
                return null;

            var parameters = methodInfo.GetParameters();

            if (VerifyParameterCount(methodInfo, parameters) == false)
                return null;

            var parameter = parameters[0];

            if (VerifyIsOperationTypeParameter(methodInfo, parameter) == false)
                return null;

            // The result and progress types are read from the Operation<,> base of the parameter.
            var operationType = _FindOperationType(parameter.ParameterType);

            // Null when no type in the parameter's base chain is a constructed Operation<,>.
            if (operationType == null)
            {
                ReportInvalidHandler(methodInfo, @"The method parameter type is not derived from 'Solvario.Agents.Operation`2'.");
                return null;
            }

            var typeArguments = operationType.GetGenericArguments();
            var resultType = typeArguments[0];
            var progressType = typeArguments[1];

            var isAsync = IsAsync(methodInfo);
            // Example: a parameter deriving from Operation<Int32, Double> needs Int32 from a
            // synchronous method and Task<Int32> from an async one; the types are compared
            // exactly, so a plain Task or a derived return type fails.
            var returnType = isAsync ? typeof(Task<>).MakeGenericType(resultType) : resultType;

            if (methodInfo.ReturnType != returnType)
            {
                ReportInvalidHandler(methodInfo, String.Format(CultureInfo.InvariantCulture, @"The method does not return '{0}'.", returnType));
                return null;
            }

            return new OperationHandlerInfo(methodInfo, parameter, isAsync, resultType, progressType);
        }

        /// <summary>
        /// Walks up from the parameter's own type, so the parameter may be Operation&lt;,&gt;
        /// itself or any class beneath it; the first match found is returned.
        /// </summary>
        private static Type _FindOperationType(Type type)
        {
            while (type != null)
            {
                if (type.IsGenericType == true && type.GetGenericTypeDefinition() == typeof(Operation<,>))
                    return type;

                type = type.BaseType;
            }

            return null;
        }
    }
}
