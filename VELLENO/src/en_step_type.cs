/// <summary>
/// Step kinds are implicitly numbered in order; C1 to C5 and their E forms must keep their relative
/// positions to stay paired five apart.
/// </summary>
public enum en_step_type
{
    C1, //'FILA'
    C2, //'PIANO'
    C3, //'SCAFFALE'
    C4, //'CAMPATA'
    C5, //'POSTO'       
    C1E, //'cFILA'      
    C2E, //'cPIANO'     
    C3E, //'cSCAFFALE'  
    C4E, //'cCAMPATA'   
    C5E, //'cPOSTO'   
    C4ENOT0,
    CKD,    //'CKD'
    Q, //'QTA'
    QM, //'QTAMANUALE'
    QVM, //'QTAMANUALEVARIO'
    BC, //'BC'
    BCPOS, //'BCPOS'
    BCACT, //'BCACT'
    UDC, //'UDC'
    BCPOS_UDC,
    BCPOS_LIV_UDC,
    FREEC3C4,
    NONE
}
