/*
 * Represents a sheet whose name is kept in a public field.
 */
namespace VelteRia.Spreadsheet;
public class Sheet
{
    public string Name;

    public void Export()
    {
        
    }
    
}
