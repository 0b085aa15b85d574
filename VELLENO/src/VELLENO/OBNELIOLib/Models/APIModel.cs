/*
 * Defines the JSON messages for a request/response protocol, plus one helper that formats a
 * product quantity for display. Each request class derives from BaseActionModelRequest, which
 * carries the token, the optional user id and an EN_MSGTYPE code. Each constructor stamps that
 * code to say which action the message asks for, and the subclasses add the fields that action
 * needs. Response classes derive from BaseActionModelResponse, which carries a success flag and a
 * message. Newtonsoft.Json attributes fix the wire key of each property; a property without an
 * attribute is written under its C# name.
 */
using VELLENO.Lib.TcpCom;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace VELLENO.OBNELIOLib.Models
{
    // extension methods per i modelli API
    public static class ModelExtensions
    {
        /// <summary>
        /// Turns a count of single pieces into text. Cost products read as minutes, packaging as
        /// "imb", and all other products as packs ("cl") plus leftover pieces ("pz"), using
        /// PezziCollo as the number of pieces per pack. Returns an empty string when there is
        /// nothing to show, and null if anything throws.
        /// </summary>
        public static string GetQtaOutput(this ProdottoModel prd, int pezzi)
        {
            // Any exception inside the body, including the NullReferenceException from a null prd,
            // is caught below and turned into a null result.
            try
            {
                int colli;
                int pezzi_rimanenti;
                string strout;

                // se non ho i pezzi per collo, uso 1 di default (mostro tutto a pezzi)
                if ((prd.PezziCollo ?? 0) == 0) prd.PezziCollo = 1;

                // The default above writes 1 back into prd.PezziCollo, so the caller's product
                // object is changed. After that step PezziCollo can't be null or zero, so the else
                // branch runs only for a negative value, where the whole count becomes colli.
                if (prd.PezziCollo > 0)
                    colli = pezzi / prd.PezziCollo ?? 0;
                else
                    colli = pezzi;

                // C# % takes the sign of the dividend. With pezzi -30 and 12 per pack, colli is -2
                // and the remainder is -6. The "> 0" test below then drops that remainder, leaving
                // "-2cl ".
                pezzi_rimanenti = pezzi % prd.PezziCollo.Value;

                // Starting from an empty string means a zero count for COSTO or IMB, and zero
                // packs with no leftover, both return "" rather than null.
                strout = "";
                switch (prd.TYPE)
                {
                    // Cost lines show the raw count as minutes and ignore the pack split computed
                    // above.
                    case EN_PRD_TYPE.COSTO:
                        if (pezzi != 0) strout = pezzi.ToString() + " min";
                        break;
                    // Packaging lines show the raw count and likewise ignore packs.
                    case EN_PRD_TYPE.IMB:
                        if (pezzi != 0) strout = pezzi.ToString() + " imb";
                        break;
                    // Worked example with 12 pieces per pack. 30 pieces gives "2cl  + 6pz ", with
                    // two spaces before the plus and a trailing space. 24 pieces gives "2cl ", and
                    // 5 pieces gives "5pz ".
                    default:
                        if (colli != 0)
                            strout = strout + colli.ToString() + "cl ";

                        // The " + " joiner is added only when a pack part was written before it.
                        if (pezzi_rimanenti > 0)
                            strout = strout + ((colli != 0) ? " + " + pezzi_rimanenti.ToString() + "pz " : pezzi_rimanenti.ToString() + "pz ");
                        break;
                }

                return strout;
            }
            catch (Exception)
            {
                // Callers get null instead of an exception, so they must handle a null display
                // string.
                return null;

            }


        }

    }


    /// <summary>
    /// Fields shared by every request. Each derived constructor below sets ACTION_REQ_CODE, which
    /// tells the receiver how to treat the remaining fields.
    /// </summary>
    public class BaseActionModelRequest
    {
        [JsonProperty("token")]
        public string Token { get; set; }
        /// <summary>
        /// When IdUser is null the "idUser" key is left out of the JSON entirely. Token, by
        /// contrast, is always written, as null if unset.
        /// </summary>
        [JsonProperty("idUser", NullValueHandling = NullValueHandling.Ignore)]
        public string IdUser { get; set; }
        /// <summary>
        /// With no JsonProperty attribute, this is serialized under the key "ACTION_REQ_CODE".
        /// </summary>
        public EN_MSGTYPE ACTION_REQ_CODE { get; set; }

    }

    public class LoginModelRequest : BaseActionModelRequest, IBaseActionModelRequest
    {
        [JsonProperty("pin")]
        public string Pin { get; set; }
        [JsonProperty("username")]
        public string UserName { get; set; }
        [JsonProperty("password")]
        public string Password { get; set; }
        [JsonProperty("device_id")]
        public string DeviceID { get; set; }
        [JsonProperty("device_info")]
        public string DeviceInfo { get; set; }

        /// <summary>
        /// Carries either a pin or a username/password pair, together with the device identity,
        /// under the LOGIN code.
        /// </summary>
        public LoginModelRequest()
        {
            ACTION_REQ_CODE = EN_MSGTYPE.LOGIN;
        }
    }

    public class ParameterModelRequest : BaseActionModelRequest, IBaseActionModelRequest
    {
        [JsonProperty("IDUser")]
        public int IDParameterUser { get; set; }

        /// <summary>
        /// IDParameterUser goes out as "IDUser" next to the base "idUser" string. One JSON object
        /// can therefore hold both keys, and they differ only in letter case.
        /// </summary>
        public ParameterModelRequest(int idParameterUser)
        {
            ACTION_REQ_CODE = EN_MSGTYPE.GETPARAMETER;

            IDParameterUser = idParameterUser;
        }
    }


    public class DevInfoModelRequest : BaseActionModelRequest, IBaseActionModelRequest
    {
        [JsonProperty("devInfo")]
        public DevSysInfo DevInfo { get; set; }

        public DevInfoModelRequest()
        {
            ACTION_REQ_CODE = EN_MSGTYPE.DEVINFO;
        }
    }

    /// <summary>
    /// Asks for one document under DOCINFO. A caller identifies it either by IDDocumento alone or
    /// by number, date and type together. Fields a constructor does not set stay null and are
    /// written as null.
    /// </summary>
    public class DocModelRequest : BaseActionModelRequest
    {
        [JsonProperty("IDDocumento")]
        public int? IDDocumento { get; set; }
        [JsonProperty("numDocumento")]
        public string NDoc { get; set; }
        [JsonProperty("dataDocumento")]
        public int? DataDoc { get; set; }
        [JsonProperty("tipoDocumento")]
        public EN_TYPES_DOC_ALL? TipoDoc { get; set; }
        /// <summary>
        /// Action is not set by any constructor, so it holds the enum's default value unless the
        /// caller assigns it.
        /// </summary>
        [JsonProperty("action")]
        public EN_DB_ACT Action { get; set; }

        public DocModelRequest()
        {
            ACTION_REQ_CODE = EN_MSGTYPE.DOCINFO;
        }
        public DocModelRequest(int idDocumento)
        {
            ACTION_REQ_CODE = EN_MSGTYPE.DOCINFO;
            IDDocumento = idDocumento;
        }

        public DocModelRequest(string nDoc, int? dataDoc, EN_TYPES_DOC_ALL? tipoDoc)
        {
            ACTION_REQ_CODE = EN_MSGTYPE.DOCINFO;
            NDoc = nDoc;
            DataDoc = dataDoc;
            TipoDoc = tipoDoc;
        }
    }

    /// <summary>
    /// Closes a document by sending pack counts and two packaging lists. The lists are stored
    /// exactly as passed, so later changes to them by the caller show up in this request.
    /// </summary>
    public class CloseDocModelRequest : BaseActionModelRequest
    {
        [JsonProperty("IDDocumento")]
        public int IDDocumento { get; set; }
        [JsonProperty("nColliD")]
        public int NColliD { get; set; }
        [JsonProperty("nColliND")]
        public int NColliND { get; set; }
        [JsonProperty("imballi")]
        public List<ProdotoQtaModel> Imballi { get; set; }
        [JsonProperty("imballiNDep")]
        public List<ProdotoQtaModel> ImballiNDep { get; set; }

        public CloseDocModelRequest(int idDocumento, int nColliD, int nColliND, List<ProdotoQtaModel> imballi, List<ProdotoQtaModel> imballiNDep)
        {
            ACTION_REQ_CODE = EN_MSGTYPE.CLOSEDOC;
            NColliD = nColliD;
            NColliND = nColliND;
            IDDocumento = idDocumento;
            Imballi = imballi;
            ImballiNDep = imballiNDep;
        }
    }

    /// <summary>
    /// Attaches a number to a document, with an optional date that defaults to null.
    /// </summary>
    public class SetDocModelRequest : BaseActionModelRequest
    {
        [JsonProperty("IDDocumento")]
        public int IDDocumento { get; set; }
        [JsonProperty("nBollaFor")]
        public string NBollaFor { get; set; }
        [JsonProperty("DataBollaFor")]
        public int? DataBollaFor { get; set; }

        public SetDocModelRequest(int idDocumento, string nBollaFor, int? dataBollaFor = null)
        {
            ACTION_REQ_CODE = EN_MSGTYPE.SETDOC;
            IDDocumento = idDocumento;
            NBollaFor = nBollaFor;
            DataBollaFor = dataBollaFor;
        }
    }

    public class NewDocModelRequest : BaseActionModelRequest
    {
        [JsonProperty("numDocumento")]
        public string NDoc { get; set; }
        [JsonProperty("dataDocumento")]
        public int? DataDoc { get; set; }
        [JsonProperty("tipoDocumento")]
        public EN_TYPES_DOC_ALL TipoDoc { get; set; }
        [JsonProperty("idCliFor")]
        public int? IDCliFor { get; set; }
        [JsonProperty("note")]
        public string Note { get; set; }

        [JsonProperty("lotti")]
        public List<QtaLottoModel> Lotti { get; set; }


        /// <summary>
        /// Both forms send NEWDOCLOT: a new document with its lots.
        /// </summary>
        public NewDocModelRequest()
        {
            ACTION_REQ_CODE = EN_MSGTYPE.NEWDOCLOT;
        }

        /// <summary>
        /// TipoDoc is not nullable here, unlike in DocModelRequest, so a document type is always
        /// sent.
        /// </summary>
        public NewDocModelRequest(string nDoc, int? dataDoc, EN_TYPES_DOC_ALL tipoDoc, int? idCLiFor, List<QtaLottoModel> lotti)
        {
            ACTION_REQ_CODE = EN_MSGTYPE.NEWDOCLOT;
            NDoc = nDoc;
            DataDoc = dataDoc;
            TipoDoc = tipoDoc;
            IDCliFor = idCLiFor;
            Lotti = lotti;
        }
    }

    public class ClientInfoModelRequest : BaseActionModelRequest
    {
        [JsonProperty("idCliente")]
        public int IDCliente { get; set; }

        /// <summary>
        /// Newtonsoft calls this constructor on deserialization and fills idCliente from the JSON
        /// key of the same name. It then sets the remaining properties, including ACTION_REQ_CODE,
        /// from the JSON, overriding the value stamped here.
        /// </summary>
        [JsonConstructor]
        public ClientInfoModelRequest(int idCliente)
        {
            ACTION_REQ_CODE = EN_MSGTYPE.CLIENTINFO;
            IDCliente = idCliente;
        }

    }

    public class SupplierInfoModelRequest : BaseActionModelRequest
    {
        [JsonProperty("idFornitore")]
        public int IDFornitore { get; set; }

        [JsonConstructor]
        public SupplierInfoModelRequest(int idFornitore)
        {
            ACTION_REQ_CODE = EN_MSGTYPE.SUPPLIERINFO;
            IDFornitore = idFornitore;
        }
    }

    public class NActsInfoModelRequest : BaseActionModelRequest
    {
        [JsonProperty("action")]
        public EN_DB_ACT Action { get; set; }
        /// <summary>
        /// Unless changed, the request asks for the to-do side.
        /// </summary>
        [JsonProperty("todo")]
        public bool ToDo { get; set; } = true;
        public NActsInfoModelRequest()
        {
            ACTION_REQ_CODE = EN_MSGTYPE.NACTS;
        }
    }

    public class ActModelRequest : BaseActionModelRequest
    {
        [JsonProperty("IDAzionePostazione")]
        public int IDAzionePostazione { get; set; }
        public bool ToDo { get; set; }

        public ActModelRequest()
        {
            ACTION_REQ_CODE = EN_MSGTYPE.ACTINFO;
        }
        public ActModelRequest(int idAzionePostazione, bool todo = true)
        {
            ACTION_REQ_CODE = EN_MSGTYPE.ACTINFO;
            IDAzionePostazione = idAzionePostazione;
            ToDo = todo;
        }
    }

    public class EndActModelRequest : BaseActionModelRequest
    {
        [JsonProperty("IDAzionePostazione")]
        public int IDAzionePostazione { get; set; }
        [JsonProperty("lotti")]
        public List<QtaLottoModel> Lotti { get; set; }
        /// <summary>
        /// The wire key is exactly "idPostazioneFrom " including its trailing space, so any
        /// matching reader must use that exact string.
        /// </summary>
        [JsonProperty("idPostazioneFrom ")]
        public int? IDPostazioneFrom { get; set; }
        [JsonProperty("idPostazioneTo")]
        public int? IDPostazioneTo { get; set; }

        public EndActModelRequest()
        {
            ACTION_REQ_CODE = EN_MSGTYPE.ENDACT;
        }
    }

    /// <summary>
    /// Same action id as EndActModelRequest, but it carries a single lot instead of a list.
    /// </summary>
    public class EndFromActModelRequest : BaseActionModelRequest
    {
        [JsonProperty("IDAzionePostazione")]
        public int IDAzionePostazione { get; set; }
        [JsonProperty("lotto")]
        public QtaLottoModel Lotto { get; set; }

        public EndFromActModelRequest()
        {
            ACTION_REQ_CODE = EN_MSGTYPE.ENDFROMACT;
        }
    }

    public class StartActModelRequest : BaseActionModelRequest
    {
        [JsonProperty("idAzionePostazione")]
        public int? IDAzionePostazione { get; set; }
        [JsonProperty("idMovimento")]
        public int? IDMovimento { get; set; }
        [JsonProperty("idDocumento")]
        public int? IDDocumento { get; set; }
        [JsonProperty("action")]
        public EN_DB_ACT Action { get; set; }
        [JsonProperty("pickPrel")]
        public bool PickPrel { get; set; }
        [JsonProperty("udc")]
        public string UDC { get; set; }

        public StartActModelRequest()
        {
            ACTION_REQ_CODE = EN_MSGTYPE.STARTACT;
        }

        /// <summary>
        /// This overload stamps ACTINFO, while the parameterless constructor stamps STARTACT.
        /// </summary>
        public StartActModelRequest(int? idAzionePostazione, int? idMovimento)
        {
            ACTION_REQ_CODE = EN_MSGTYPE.ACTINFO;
            IDAzionePostazione = idAzionePostazione;
            IDMovimento = idMovimento;
        }
    }

    public class ListDocsModelRequest : BaseActionModelRequest
    {
        /// <summary>
        /// None of these three properties has an attribute, so they travel under their C# names.
        /// </summary>
        public List<EN_DOC_STATE> DocStates { get; set; }

        public EN_TYPES_DOC_ALL DocType { get; set; }
        public bool? ToDo { get; set; }

        /// <summary>
        /// The parameterless constructor leaves ACTION_REQ_CODE at the enum default until
        /// deserialization fills it from the JSON. Both other constructors set LISTDOCS.
        /// </summary>
        [JsonConstructor]
        public ListDocsModelRequest()
        {

        }

        /// <summary>
        /// Filters by document type and to-do flag, leaving DocStates null.
        /// </summary>
        public ListDocsModelRequest(EN_TYPES_DOC_ALL docType, bool? todo)
        {
            DocType = docType;
            ToDo = todo;

            ACTION_REQ_CODE = EN_MSGTYPE.LISTDOCS;
        }

        public ListDocsModelRequest(List<EN_DOC_STATE> docStates)
        {
            DocStates = docStates;

            ACTION_REQ_CODE = EN_MSGTYPE.LISTDOCS;
        }
    }

    public class ListActsModelRequest : BaseActionModelRequest
    {
        [JsonProperty("action")]
        public EN_DB_ACT Action { get; set; }
        [JsonProperty("todo")]
        public bool ToDo { get; set; }

        /// <summary>
        /// As in ListDocsModelRequest, only the two-argument constructor sets LISTACTS.
        /// </summary>
        [JsonConstructor]
        public ListActsModelRequest()
        {

        }
        public ListActsModelRequest(EN_DB_ACT action, bool todo)
        {
            Action = action;
            ToDo = todo;

            ACTION_REQ_CODE = EN_MSGTYPE.LISTACTS;
        }
    }

    public class ListClientsModelRequest : BaseActionModelRequest
    {
        [JsonProperty("area")]
        public string Area { get; set; }

        /// <summary>
        /// A null area is still written as "area": null.
        /// </summary>
        [JsonConstructor]
        public ListClientsModelRequest(string area = null)
        {
            ACTION_REQ_CODE = EN_MSGTYPE.LISTCLIENTS;
            Area = area;
        }
    }

    public class ListSuppliersModelRequest : BaseActionModelRequest
    {
        [JsonProperty("area")]
        public string Area { get; set; }

        [JsonConstructor]
        public ListSuppliersModelRequest(string area = null)
        {
            ACTION_REQ_CODE = EN_MSGTYPE.LISTSUPPLIERS;
            Area = area;
        }
    }

    public class ListProductsModelRequest : BaseActionModelRequest
    {
        /// <summary>
        /// No attribute, so this goes out as "IDFornitore", and it is null unless set.
        /// </summary>
        public int? IDFornitore { get; set; }

        [JsonConstructor]
        public ListProductsModelRequest()
        {
            ACTION_REQ_CODE = EN_MSGTYPE.LISTPRDS;
        }
    }


    public class SetPrinterModelRequest : BaseActionModelRequest
    {
        [JsonProperty("PrinterCode")]
        public string PrinterCode { get; set; }

        /// <summary>
        /// The parameterless constructor stamps PRINT, while the one taking a printer code stamps
        /// SETPRINTER.
        /// </summary>
        public SetPrinterModelRequest()
        {
            ACTION_REQ_CODE = EN_MSGTYPE.PRINT;
        }
        public SetPrinterModelRequest(string printerCode)
        {
            ACTION_REQ_CODE = EN_MSGTYPE.SETPRINTER;
            PrinterCode = printerCode;
        }
    }

    /// <summary>
    /// Stock lookup by barcode with its type, or by product id, under STKINFO.
    /// </summary>
    public class StkInfoModelRequest : BaseActionModelRequest
    {
        public string Barcode { get; set; }
        public EN_BARCODE_TYPE BarcodeType { get; set; }
        public EN_DB_ACT Action { get; set; }
        public int? IDProdotto { get; set; }

        [JsonConstructor]
        public StkInfoModelRequest()
        {
            ACTION_REQ_CODE = EN_MSGTYPE.STKINFO;
        }
    }

    /// <summary>
    /// Moves the unit identified by Udc from IDPostazione to IDPostazioneTo under SETSTK. Both
    /// station ids default to 0.
    /// </summary>
    public class MoveStkModelRequest : BaseActionModelRequest
    {
        public int IDPostazione { get; set; }
        public string Udc { get; set; }
        public int IDPostazioneTo { get; set; }

        [JsonConstructor]
        public MoveStkModelRequest()
        {
            ACTION_REQ_CODE = EN_MSGTYPE.SETSTK;
        }
    }

    /// <summary>
    /// Sends a whole StockUdcModel to be saved under SAVESTK.
    /// </summary>
    public class SaveStkModelRequest : BaseActionModelRequest
    {
        public StockUdcModel Stock { get; set; }

        [JsonConstructor]
        public SaveStkModelRequest()
        {
            ACTION_REQ_CODE = EN_MSGTYPE.SAVESTK;
        }

    }


    /// <summary>
    /// Base of every response. Success reports the outcome, and Message holds optional text for the
    /// caller.
    /// </summary>
    public class BaseActionModelResponse
    {
        [JsonProperty("success")]
        public bool Success { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
    }

    public class LoginModelResponse : BaseActionModelResponse
    {
        [JsonProperty("user")]
        public UserModel User { get; set; }
        /// <summary>
        /// Values are typed object, so when Newtonsoft reads them, nested objects and arrays come
        /// back as JObject/JArray and numbers as long or double.
        /// </summary>
        [JsonProperty("parameters")]
        public Dictionary<string, object> Parameters { get; set; }
        public LoginModelResponse()
        {
        }
        /// <summary>
        /// Builds a result locally from an outcome flag and an optional message, leaving User and
        /// Parameters null.
        /// </summary>
        public LoginModelResponse(bool loginOk, string message = null)
        {
            Success = loginOk;
            Message = message;
        }
    }


    /// <summary>
    /// Returns document headers, plus the reference packaging list alongside them.
    /// </summary>
    public class ListDocsModelResponse : BaseActionModelResponse
    {
        [JsonProperty("docList")]
        public List<DocHeaderModel> DocList { get; set; }
        /// <summary>
        /// imballi di riferimento
        /// </summary>
        [JsonProperty("imballi")]
        public List<ProdotoQtaModel> Imballi { get; set; }
    }


    public class NActsInfoModelResponse : BaseActionModelResponse
    {
        /// <summary>
        /// No attribute, so it is read and written under the key "InfoToDo".
        /// </summary>
        public InfoToDo InfoToDo { get; set; }
    }

    /// <summary>
    /// Echoes back the action and to-do filter that the list was built for, next to the list
    /// itself.
    /// </summary>
    public class ListActsModelResponse : BaseActionModelResponse
    {
        [JsonProperty("action")]
        public EN_DB_ACT Action { get; set; }
        [JsonProperty("todo")]
        public bool ToDo { get; set; }
        [JsonProperty("acts")]
        public List<AzioneModel> Acts { get; set; }
    }
}
