namespace VELLENO.Lib.TcpCom
{
    /// <summary>
    /// Set di messaggi
    /// </summary>
    public enum EN_MSGGSET
    {
        /// <summary>
        /// Numbers are fixed explicitly and travel in messages.
        /// </summary>
        NONE = 0,       //INDEFINITO
        RADIO = 1      //COMANDI DELLE RADIO
    }
}
