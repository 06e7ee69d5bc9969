using System;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Thrown by the layer when a command cannot be sent, gets no reply or is refused; Result
    /// carries the status behind it.
    /// </summary>
    public class OperationFailureException : Exception
    {
        private readonly NGE_API_STATUS result;

        public OperationFailureException(string message, NGE_API_STATUS result)
            : base(message)
        {
            this.result = result;
        }

        public NGE_API_STATUS Result
        {
            get { return result; }
        }
    }
}
