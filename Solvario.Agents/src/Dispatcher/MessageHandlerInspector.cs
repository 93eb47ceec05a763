/*
 * Recognises methods carrying MessageHandlerAttribute and checks them in a fixed order: not
 * generic, then one parameter derived from Message, then a Task return for async methods or void
 * otherwise. The first failed check writes a warning and yields null.
 */
using System.Reflection;

namespace Solvario.Agents.Dispatcher
{
    internal sealed class MessageHandlerInspector : HandlerInspector
    {
        public override HandlerInfo Inspect(MethodInfo methodInfo)
        {
            if (MessageHandlerAttribute.IsDefined(methodInfo) == false)
                return null;

            if (VerifyNotGeneric(methodInfo) == false)
                return null;

            var parameters = methodInfo.GetParameters();

            if (VerifyParameterCount(methodInfo, parameters) == false)
                return null;

            var parameter = parameters[0];

            if (VerifyIsMessageTypeParameter(methodInfo, parameter) == false)
                return null;

            // Async means declared with the async keyword; the return type alone does not decide
            // it.
            var isAsync = IsAsync(methodInfo);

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

            return new MessageHandlerInfo(methodInfo, parameter, isAsync);
        }
    }
}
