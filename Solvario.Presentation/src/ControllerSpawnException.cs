using System;
using System.Runtime.Serialization;

namespace Solvario.Presentation
{
    /// <summary>
    /// The exception that is thrown when a controller entity cannot
    /// be created.
    /// </summary>
    [Serializable]
    public class ControllerSpawnException : Solvario.Agents.AgentSpawnException
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="ControllerSpawnException"/> class.
        /// </summary>
        public ControllerSpawnException() { }

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="ControllerSpawnException"/> class with a specified 
        /// error message.
        /// </summary>
        /// <param name="message">The message that describes the error.
        /// </param>
        public ControllerSpawnException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="ControllerSpawnException"/> class with a specified 
        /// error message and a reference to the inner exception that is the 
        /// cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error.
        /// </param>
        /// <param name="innerException">The exception that is the cause of the 
        /// current exception.</param>
        public ControllerSpawnException(string message, Exception innerException) 
            : base(message, innerException) { }

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="ControllerSpawnException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected ControllerSpawnException(SerializationInfo info, StreamingContext context) 
            : base(info, context) { }
        #endregion
    }
}
