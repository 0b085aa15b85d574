/*
 * Gives each message a fixed code from NONE at 0 to NEWDOCLOT at 67, with no gaps. Most codes come
 * in pairs, a name and an R-prefixed partner one higher, such as LISTDOCS 6 and RLISTDOCS 7;
 * CLOSE, LOGIN and DEVINFO have no partner.
 */
namespace VELLENO.Lib.TcpCom
{
    /// <summary>
    /// Tutti i messaggi concordati da/verso le RF
    /// </summary>
    public enum EN_MSGTYPE
    {
        NONE = 0,
        CLOSE = 1,
        GETINIFILE = 2,
        RGETINIFILE = 3,
        LOGIN = 4,
        DEVINFO = 5,
        LISTDOCS = 6,
        RLISTDOCS = 7,
        LISTMOVS = 8,
        RLISTMOVS = 9,
        LISTACTS = 10,
        RLISTACTS = 11,
        LISTCLIENTS = 12,
        RLISTCLIENTS = 13,
        LISTSUPPLIERS = 14,
        RLISTSUPPLIERS = 15,
        LISTPRDS = 16,
        RLISTPRDS = 17,
        ACTINFO = 18,
        RACTINFO = 19,
        DOCINFO = 20,
        RDOCINFO = 21,
        STARTACT = 22,
        RSTARTACT = 23,
        ENDACT = 24,
        RENDACT = 25,
        ENDFROMACT = 26,
        RENDFROMACT = 27,
        DISCARDACT = 28,
        RDISCARDACT = 29,
        FIXPOS = 30,
        RFIXPOS = 31,
        ENDDOC = 32,
        RENDDOC = 33,
        CLOSEDOC = 34,
        /// <summary>
        /// CLOSEDOC at 34 has no partner, so from here the pairs start on odd numbers: NACTS 35 and
        /// RNACTS 36.
        /// </summary>
        NACTS = 35,
        RNACTS = 36,
        NMOVS = 37,
        RNMOVS = 38,
        NDOCS = 39,
        RNDOCS = 40,
        GETNUMDOC = 41,
        RGETNUMDOC = 42,
        NEWDOC = 43,
        RNEWDOC = 44,
        NEWMOV = 45,
        RNEWMOV = 46,
        DELRECORD = 47,
        RDELRECORD = 48,
        STKINFO = 49,
        RSTKINFO = 50,
        SETSTK = 51,
        RSETSTK = 52,
        SAVESTK = 53,
        /// <summary>
        /// SAVESTK at 53 has no partner, which puts PRINT and RPRINT back on an even start at 54
        /// and 55.
        /// </summary>
        PRINT = 54,
        RPRINT = 55,
        CHKRIF = 56,
        RCHKRIF = 57,
        INF_TERCMD = 58,
        INF_RTERCMD = 59,
        INF_SRVCMD = 60,
        INF_RSRVCMD = 61,
        /// <summary>
        /// From SETPRINTER at 62 to the end, no code has an R-prefixed partner.
        /// </summary>
        SETPRINTER = 62,
        SETDOC = 63,
        GETPARAMETER = 64,
        CLIENTINFO = 65,
        SUPPLIERINFO = 66,
        NEWDOCLOT = 67
    }
}
