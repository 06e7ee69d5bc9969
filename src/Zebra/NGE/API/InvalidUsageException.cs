using System;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Thrown when the layer is called with arguments it cannot use; Result carries the status.
    /// </summary>
    public class InvalidUsageException : Exception
    {
        private readonly NGE_API_STATUS result;

        public InvalidUsageException(string message, NGE_API_STATUS result)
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
