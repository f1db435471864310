namespace Sydabex.Core.Lib.OperationInterpreters
{
    using System;

    /// <summary>
    /// A formula that cannot be evaluated: a syntax error, an unknown variable or function, a
    /// division by zero, or operands of the wrong kind. The message is shown to the user as the
    /// formula's error.
    /// </summary>
    public class OperationInterpreterException : Exception
    {
        public OperationInterpreterException(string message)
            : base(message)
        {
        }
    }
}
