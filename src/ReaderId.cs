/*
 * Simple holders for reader identity and version key/value data. Their fields are internal and
 * assigned directly by other code, and the properties only read them.
 */
using rfid.api;
using rfid.api.NGEAPIAdapter;

internal class ConfigPlaceholder
{

    #region internals

    internal ConfigPlaceholder ()
    {
    }
    #endregion
}

internal class ReaderId
{
    #region internal members

    internal EIdentificationTypeT identificationType;
    internal string identificationValue;

    #endregion

    #region public methods

    public ReaderId ()
    {
    }

    #endregion
}

internal class ReaderIdentity
{

    #region internals

    internal string id;
    internal READER_ID_TYPE readerIdType;

    internal ReaderIdentity ()
    {
        // id starts empty rather than null, so ID returns an empty string until a value is
        // assigned.
        id = string.Empty;
    }

    public string ID
    {
        get { return id; }
    }

    public READER_ID_TYPE Type
    {
        get { return readerIdType; }
    }

    #endregion

}

internal class VersionInfo
{
    #region internals

    internal string key;
    internal string configValue;
    

    internal string Key
    {
        get { return key; }
    }

    internal string Value
    {
        get { return configValue; }
    }

    #endregion

    #region public methods

    public VersionInfo ()
    {

    }

    #endregion
}
