/*
 * Extends BaseActionModelResponse with a DocumentoModel under "Doc", a MovimentoModel list under
 * "Movs", and two ProdotoQtaModel lists that differ only in their keys, "SpecialProduct" and
 * "SpecialProductNDep".
 */
using VELLENO.Lib.TcpCom;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VELLENO.OBNELIOLib.Models
{
    public class DocModelResponse : BaseActionModelResponse
    {
        [JsonProperty("Doc")]
        public DocumentoModel Doc { get; set; }

        [JsonProperty("Movs")]
        public List<MovimentoModel> MovList { get; set; }

        [JsonProperty("SpecialProduct")]
        public List<ProdotoQtaModel> SpecialProductList { get; set; }

        [JsonProperty("SpecialProductNDep")]
        public List<ProdotoQtaModel> SpecialProductListN { get; set; }
    }
}
