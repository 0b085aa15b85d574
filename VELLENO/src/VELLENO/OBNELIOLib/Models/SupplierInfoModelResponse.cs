/*
 * Matches ClientInfoModelResponse, with a SupplierModel under "supplier" beside the same "docList"
 * list of DocHeaderModel.
 */
using VELLENO.Lib.TcpCom;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VELLENO.OBNELIOLib.Models
{
    public class SupplierInfoModelResponse : BaseActionModelResponse
    {
        [JsonProperty("docList")]
        public List<DocHeaderModel> DocList { get; set; }

        [JsonProperty("supplier")]
        public SupplierModel Supplier { get; set; }
    }
}
