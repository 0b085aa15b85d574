/*
 * Adds no fields, so it carries only what BaseActionModelResponse declares.
 */
using VELLENO.Lib.TcpCom;

namespace VELLENO.OBNELIOLib.Models
{
    public class EndActModelResponse : BaseActionModelResponse
    {
    }
}
