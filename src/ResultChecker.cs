using System;
using rfid.api;

/// <summary>
/// Throws the exception that matches a failed result
/// </summary>
internal class ResultChecker
{
    /// <summary>
    /// Parameter errors (bad or out-of-range argument) become InvalidUsageException, which always
    /// queries the last error. Every other result becomes OperationFailureException. This method
    /// never returns normally.
    /// </summary>
    internal static void ThrowFailure(IntPtr readerHandle, String message, RFIDResults result, bool getLastError, RfidApi4Abstract readerApi)
    {
        if ((result == RFIDResults.RFID_API_PARAM_ERROR) || (result == RFIDResults.RFID_API_PARAM_OUT_OF_RANGE))
            throw new InvalidUsageException(readerHandle, message, result, readerApi);
        else
            throw new OperationFailureException(readerHandle, message, result, getLastError, readerApi);
    } //ResultChecker ThrowFailure
} //class ResultChecker
