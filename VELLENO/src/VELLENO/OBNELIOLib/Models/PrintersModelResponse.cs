/*
 * Extends BaseActionModelResponse with a list of printer ids as strings under "idPrintersList",
 * and the selected printer as a nullable int id and a string code.
 */
using VELLENO.Lib.TcpCom;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VELLENO.OBNELIOLib.Models
{
    public class PrintersModelResponse : BaseActionModelResponse
    {
        [JsonProperty("idPrintersList")]
        public List<string> IDPrintersList { get; set; }

        [JsonProperty("selectedPrinterId")]
        public int? SelectedPrinterId { get; set; }

        [JsonProperty("selectedPrinterCode")]
        public string SelectedPrinterCode { get; set; }
    }
}
