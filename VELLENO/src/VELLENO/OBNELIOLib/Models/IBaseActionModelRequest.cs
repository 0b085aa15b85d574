/*
 * A request gives its message code as a read-only EN_MSGTYPE value.
 */
using VELLENO.Lib.TcpCom;

namespace VELLENO.OBNELIOLib.Models
{
    public interface IBaseActionModelRequest
    {
        EN_MSGTYPE ACTION_REQ_CODE { get; }
    }
}
