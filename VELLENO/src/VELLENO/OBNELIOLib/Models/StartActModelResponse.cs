/*
 * Has the same shape as ActModelResponse: an AzioneModel read from the "act" field.
 */
using VELLENO.Lib.TcpCom;
using Newtonsoft.Json;

namespace VELLENO.OBNELIOLib.Models
{
    public class StartActModelResponse : BaseActionModelResponse
    {
        [JsonProperty("act")]
        public AzioneModel Act { get; set; }
    }
}
