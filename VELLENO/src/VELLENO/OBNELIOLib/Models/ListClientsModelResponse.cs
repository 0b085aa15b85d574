/*
 * Extends BaseActionModelResponse with a list of ClientModel read from the "clientList" JSON
 * field.
 */
using VELLENO.Lib.TcpCom;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VELLENO.OBNELIOLib.Models
{
    public class ListClientsModelResponse : BaseActionModelResponse
    {
        [JsonProperty("clientList")]
        public List<ClientModel> ClientList { get; set; }
    }
}
