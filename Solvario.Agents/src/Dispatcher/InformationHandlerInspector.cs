/*
 * Accepts a method as an information handler when it carries InformationHandlerAttribute, is not
 * generic, takes one Information-derived parameter, and returns void, or Task when declared async.
 */
using Solvario.Agents.Dispatcher;
using System.Reflection;

namespace Solvario.Agents.Dispatcher
{
    internal sealed class InformationHandlerInspector : HandlerInspector
    {
        public override HandlerInfo Inspect(MethodInfo methodInfo)
        {
            // Methods without the attribute are rejected silently; every later failure also writes
            // a warning.
            if (InformationHandlerAttribute.IsDefined(methodInfo) == false)
                return null;

            if (VerifyNotGeneric(methodInfo) == false)
                return null;

            var parameters = methodInfo.GetParameters();

            if (VerifyParameterCount(methodInfo, parameters) == false)
                return null;

            var parameter = parameters[0];

            if (VerifyIsInformationTypeParameter(methodInfo, parameter) == false)
                return null;

            var isAsync = IsAsync(methodInfo);

            // For example, an async method returning void has isAsync true and fails the Task
            // check, so it is warned about and skipped.
            if (isAsync == true)
            {
                if (VerifyTaskReturnType(methodInfo) == false)
                    return null;
            }
            else
            {
                if (VerifyVoidReturnType(methodInfo) == false)
                    return null;
            }

            return new InformationHandlerInfo(methodInfo, parameter, isAsync);
        }
    }
}
