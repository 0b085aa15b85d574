/*
 * Adds a "parameters" map with string keys and values typed only as object.
 */
using VELLENO.Lib.TcpCom;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VELLENO.OBNELIOLib.Models
{
    public class ParameterModelResponse : BaseActionModelResponse
    {
        [JsonProperty("parameters")]
        public Dictionary<string, object> Parameters { get; set; }
    }
}
