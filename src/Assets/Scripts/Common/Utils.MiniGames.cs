/// <summary>
/// The helpers of the mini games.
/// </summary>
public static partial class Utils
{
    /// <summary>NumberGroup as the mini games call it: Utils.NumberGroupAll(x) or x.NumberGroupAll().</summary>
    public static string NumberGroupAll(this long number)
    {
        return NumberGroup(number);
    }
}
