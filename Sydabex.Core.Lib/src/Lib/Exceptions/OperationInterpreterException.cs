using System;

namespace Sydabex.Core.Lib.Exceptions
{
    /// <summary>
    /// A formula could not be evaluated; InterpreterCondition holds the formula text.
    /// </summary>
    public class OperationInterpreterException : Exception
    {
        public OperationInterpreterException(string message)
            : base(message)
        {
        }

        public OperationInterpreterException(string message, string interpreterCondition)
            : base(message)
        {
            InterpreterCondition = interpreterCondition;
        }

        public string InterpreterCondition { get; }
    }
}
