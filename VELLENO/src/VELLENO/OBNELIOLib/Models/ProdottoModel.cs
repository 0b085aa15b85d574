namespace VELLENO.OBNELIOLib.Models
{
    /// <summary>
    /// A product as listed by LISTPRDS; GetQtaOutput reads its case size and type.
    /// </summary>
    public class ProdottoModel
    {
        /// <summary>
        /// Pieces per case; null or 0 when the product has no case size.
        /// </summary>
        public int? PezziCollo { get; set; }

        public EN_PRD_TYPE TYPE { get; set; }
    }
}
