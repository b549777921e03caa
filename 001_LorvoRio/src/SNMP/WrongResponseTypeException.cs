/*
 * Defines a serializable exception with the usual constructors, carrying only a message and an
 * optional inner exception.
 */
using System;

namespace LorvoRio.SNMP
{
    [Serializable]
    public class WrongResponseTypeException : Exception
    {
        public WrongResponseTypeException() { }
        public WrongResponseTypeException(string message) : base(message) { }
        public WrongResponseTypeException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Rebuilds the base exception's state during deserialization, to go with the Serializable
        /// attribute.
        /// </summary>
        protected WrongResponseTypeException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
