namespace Zebra.NGE.API
{
    /// <summary>
    /// Line speed codes of the firmware-update set-speed command, slowest first.
    /// </summary>
    enum BaudCodes : byte
    {
        BaudRate9600 = 0,
        BaudRate19200 = 1,
        BaudRate38400 = 2,
        BaudRate57600 = 3,
        BaudRate76800 = 4,
        BaudRate115200 = 5,
        BaudRate128000 = 6,
        BaudRate153600 = 7,
        BaudRate230400 = 8,
        BaudRate256000 = 9,
        BaudRate460800 = 10,
        BaudRate921600 = 11,
    }
}
