/// <summary>
/// Formato della CLASSE terminale nel db (SEPARATO DA PUNTO E VIRGOLA)  ' es 12;20 '
/// </summary>

public enum EN_MAG_ATTIVITA
{
    /// <summary>
    /// The numbers appear in the terminal class string, separated by semicolons, so keep them
    /// fixed.
    /// </summary>
    NONE = 0,           //'(NONE)'
    CONFERMA = 1,       //'(CONFERMA)'
    UBICAZIONE = 2,     //'(UBICAZIONE)'
    PREPARAZIONE = 3,   //'(PREPARAZIONE)'
    RIFORNIMENTO = 4,   //'(RIFORNIMENTO)'
    INVENTARIO = 5,      //'(INVENTARIO)'
    NUOVO_DOCUMENTO = 6 //'(NUOVO_DOCUMENTO)'
}
