/// <summary>
/// The code's own hidden strings, which ImageResources names by number. They are not decoded
/// here: asking for one fails.
/// </summary>
internal static class l
{
    internal static string da(int id)
    {
        throw new System.NotSupportedException();
    }
}
