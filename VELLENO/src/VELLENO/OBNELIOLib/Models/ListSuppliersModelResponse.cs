/*
 * Extends BaseActionModelResponse with a list of SupplierModel read from the "supplierList" JSON
 * field.
 */
using VELLENO.Lib.TcpCom;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VELLENO.OBNELIOLib.Models
{
    public class ListSuppliersModelResponse : BaseActionModelResponse
    {
        [JsonProperty("supplierList")]
        public List<SupplierModel> SupplierList { get; set; }
    }
}
