namespace VELLENO.Lib.TcpCom
{
    /// <summary>
    /// stato del ricevitore/interprete
    /// </summary>
    public enum EN_MSGSTATE
    {
        /// <summary>
        /// Implicit numbering after NONE, so reordering changes each state's value.
        /// </summary>
        NONE = 0,
        NRL, //numero di messaggio RL
        SKV, //STOCK NEL MESSAGGIO (no usato alla fine RL32)
        BYTE, //numero di Byte da ricevere
        SSTR //Stringa generica prima di BYTE
    }
}
