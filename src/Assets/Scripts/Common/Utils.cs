using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The portal's shared helpers.
/// </summary>
public static class Utils
{
    /// <summary>
    /// The lower-case hex MD5 of the UTF-8 text, as the login and sign-up send it next to the password.
    /// </summary>
    public static string MD5(string input)
    {
        using (var md5 = System.Security.Cryptography.MD5.Create())
        {
            var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input ?? string.Empty));
            var sb = new StringBuilder();
            foreach (var b in hash) sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
    }
}

// The namespace that PromotionGameConfig imports; the shared helpers above are global.
namespace Assets.Scripts.Common
{
}
