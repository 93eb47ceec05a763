/*
 * Holds the level given to the attribute and looks it up on a method, following inheritance to the
 * virtual method an override overrides.
 */
using System;
using System.Reflection;

namespace Solvario.Agents
{
    /// <summary>
    /// Lets one handler method run several messages at once; the level becomes its block's degree
    /// of parallelism.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class ParallelismLevelAttribute : Attribute
    {
        public ParallelismLevelAttribute(Int32 parallelismLevel)
        {
            mParallelismLevel = parallelismLevel;
        }

        public Int32 ParallelismLevel
        {
            get { return mParallelismLevel; }
        }

        public static Int32 GetParallelismLevel(MethodInfo methodInfo, Int32 defaultLevel)
        {
            Verify.NotNull(methodInfo, "methodInfo");

            // With no attribute the caller's default is returned; a caller passing
            // ParallelismLevel.NoParallelism gets 1 for every unmarked method.
            var attribute = (ParallelismLevelAttribute)GetCustomAttribute(methodInfo, typeof(ParallelismLevelAttribute), true);
            if (attribute == null)
                return defaultLevel;

            return attribute.ParallelismLevel;
        }

        private readonly Int32 mParallelismLevel;
    }
}
