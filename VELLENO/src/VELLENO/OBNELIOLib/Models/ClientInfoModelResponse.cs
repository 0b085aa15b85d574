/*
 * Extends BaseActionModelResponse with a "docList" list of DocHeaderModel and a ClientModel read
 * from the "client" field.
 */
using VELLENO.Lib.TcpCom;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VELLENO.OBNELIOLib.Models
{
    public class ClientInfoModelResponse : BaseActionModelResponse
    {
        [JsonProperty("docList")]
        public List<DocHeaderModel> DocList { get; set; }

        [JsonProperty("client")]
        public ClientModel Client { get; set; }
    }
}
