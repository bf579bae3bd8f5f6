/*
 * Result codes for receiving a gift: only SUCCESS is positive (1), each failure is a distinct
 * negative code, and no member equals zero.
 */
namespace FreekickPacket
{
    public enum RecvGiftResult : int
    {
        RECVGIFTRESULT_SUCCESS              =  1,
        RECVGIFTRESULT_UNKNOWN_ERROR        = -1,
        RECVGIFTRESULT_INTERNAL             = -2,
        RECVGIFTRESULT_NOT_EXIST_DATA       = -3,
        RECVGIFTRESULT_INVALID_DATA         = -4,
        RECVGIFTRESULT_DATA_RANGE_OVER      = -5,
    }
}
