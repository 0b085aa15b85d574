namespace VELLENO.Lib.TcpCom
{
    /// <summary>
    /// Protocollo di comunicazione con la OBNELIO
    /// </summary>
    public enum EN_MSGPROT
    {
        NONE = 0,
        /// <summary>
        /// Numbers are fixed explicitly and travel in messages.
        /// </summary>
        STP1 = 1,  //STP 1.0
        JSON = 2
    }
}
