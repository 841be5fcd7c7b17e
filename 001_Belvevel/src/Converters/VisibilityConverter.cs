namespace Belvevel.Converters
{
    /// <summary>
    /// Shows an element while the bound flag is false, e.g. "visible while not read-only".
    /// </summary>
    public class VisibilityConverter : NotConverter
    {
    }
}
