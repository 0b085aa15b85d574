/*
 * Adds to BaseActionModelResponse an AzioneModel read from the "act" JSON field.
 */
using VELLENO.Lib.TcpCom;
using Newtonsoft.Json;

namespace VELLENO.OBNELIOLib.Models
{
    public class ActModelResponse : BaseActionModelResponse
    {
        [JsonProperty("act")]
        public AzioneModel Act { get; set; }
    }
}
