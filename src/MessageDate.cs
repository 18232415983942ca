using System.Security.Cryptography;
using System.Text;

/// <summary>
/// A game message; JalrevexPwdMd5 gives the form in which passwords are sent.
/// </summary>
public class MessageDate
{
    /// <summary>
    /// The MD5 of the UTF-8 password as lowercase hex text.
    /// </summary>
    public static string JalrevexPwdMd5(string password)
    {
        byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(password));
        StringBuilder sb = new StringBuilder();
        foreach (byte b in hash)
        {
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }
}
