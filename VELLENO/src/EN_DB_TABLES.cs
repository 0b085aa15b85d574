/// <summary>
/// Members 1 to 31 run without gaps, a second group runs from 100 to 104, and NULL is 999; since no
/// member is 0, default(EN_DB_TABLES) is an unnamed value rather than NULL.
/// </summary>
public enum EN_DB_TABLES
{
	Utente = 1,
	AzionePostazione = 2,
	Azione = 3,
	Postazione = 4,
	Stato = 5,
	Prodotto = 6,
	Movimento = 7,
	Documento = 8,
	Cliente = 9,
	SAzionePostazione = 10,
	SStockPostazione = 11,
	SStatoPostazione = 12,
	Errore = 13,
	Fornitore = 14,
	AzionePostazioneAzionePostazione = 15,
	Ean = 16,
	EtichettaIN = 17,
	EtichettaOUT = 18,
	Evento = 19,
	Log = 20,
	StockPostazione = 21,
	StatoPostazione = 22,
	Terminale = 23,
	PostazioneProdotto = 24,
	ProdottoProdotto = 25,
	Stampante = 26,
	SUdc = 27,
	Causale = 28,
	Configurazione = 29,
	UtenteConfigurazione = 30,
	SMovimento = 31,

    ProtocolloDoc = 100,
    ProtocolloUdc = 101,
    ProtocolloDocIN = 102,
    ProtocolloDocOUT = 103,
    ProtocolloDocGia = 104,

    NULL = 999
}
