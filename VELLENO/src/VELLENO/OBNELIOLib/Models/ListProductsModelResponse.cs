/*
 * Extends BaseActionModelResponse with a list of ProdottoModel read from the capitalised
 * "ProductList" JSON field.
 */
using VELLENO.Lib.TcpCom;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VELLENO.OBNELIOLib.Models
{
    public class ListProductsModelResponse : BaseActionModelResponse
    {
        [JsonProperty("ProductList")]
        public List<ProdottoModel> ProductList { get; set; }
    }
}
