/*
 * Extends BaseActionModelResponse with a list of StockUdcModel entries read from the "stocks" JSON
 * field.
 */
using VELLENO.Lib.TcpCom;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VELLENO.OBNELIOLib.Models
{
    public class StkInfoModelResponse : BaseActionModelResponse
    {
        [JsonProperty("stocks")]
        public List<StockUdcModel> Stocks { get; set; }
    }
}
