/*
 * Declares InfoToDo, a public model class that has no members.
 */
namespace VELLENO.OBNELIOLib.Models
{
    public class InfoToDo
    {
    }
}
