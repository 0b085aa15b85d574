/*
 * Adds the "idDocumento" field as a nullable int, which stays null when the JSON lacks it.
 */
using VELLENO.Lib.TcpCom;
using Newtonsoft.Json;

namespace VELLENO.OBNELIOLib.Models
{
    public class NewDocModelResponse : BaseActionModelResponse
    {
        [JsonProperty("idDocumento")]
        public int? IDDodumento { get; set; }
    }
}
