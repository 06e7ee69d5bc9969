/*
 * Declares the parser states in order: idle, second SOF byte, type, length, payload, CRC.
 */
namespace Zebra.NGE.API
{
    internal enum PARSE_state_e
    {
        PARSE_IDLE,
        PARSE_GET_2ND_SOF_BYTE,
        PARSE_GET_TYPE_FLD,
        PARSE_GET_LEN_FLD,
        PARSE_GET_PAYLOAD,
        PARSE_GET_CRC
    }
}
