/// <summary>
/// Modalità di ubicazione
/// </summary>

public enum EN_MAG_STOCKING_MODE
{
    /// <summary>
    /// Value 0 makes this the default mode for an unset field.
    /// </summary>
    NORMALFIXEDPOS = 0, //DEFAULT con anche posto fisso
    ALWAYSNEWPOS = 1, //L'utente riceve sempre posti nuovi
    NORMALNEWPOS = 2, //tutta approdo: attenzione che possono esserci più righe con NEWPOS
    MANUALPOS = 3 //Posti scelti dall'utente
}
