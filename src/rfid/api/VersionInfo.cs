/*
 * Builds one version string from the native library's DLL version and this assembly's file
 * version, then caches it. The Version getter calls GetDllVersionInfo through rfidApi, which must
 * be set before the first read, and passes any non-success result to ResultChecker.ThrowFailure
 * with ReaderHandle. Initialize does nothing.
 */
namespace rfid.api
{
    using System;
    using System.Diagnostics;
    using System.Reflection;

    public class VersionInfo
    {
        internal IntPtr ReaderHandle;
        private string version;
        internal RfidApi4Abstract rfidApi;

        internal VersionInfo()
        {
            this.version = string.Empty;
        }

        internal void Initialize()
        {
        }

        public string Version
        {
            get
            {
                // An empty string means the text has not been built yet; once filled, the cached
                // text is returned on every later read without calling the native side again.
                if (string.Empty == this.version)
                {
                    DllVersionInfo versionInfo = default(DllVersionInfo);
                    RFIDResults ret = this.rfidApi.GetDllVersionInfo(ref versionInfo);
                    if (ret != RFIDResults.RFID_API_SUCCESS)
                    {
                        ResultChecker.ThrowFailure(this.ReaderHandle, "Version", ret, false, this.rfidApi);
                    }
                    // For a DLL version v and a file version f, the finished text reads "v, .NET
                    // DLL: f".
                    this.version = versionInfo.dllVersion + ", ";
                    // FileVersion is null when the file has no version resource, and concatenating
                    // null then leaves an empty tail after the label.
                    string fileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
                    this.version = this.version + ".NET DLL: " + fileVersion;
                }
                return this.version;
            }
        }
    }
}
