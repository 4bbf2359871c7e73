using System.Buffers.Text;

namespace WorkbookComparePro.Licensing;

/// <summary>
/// Encodes token parts as base64url without padding.
/// </summary>
public static class LicenseTokenCodec
{
    /// <summary>
    /// Returns base64url text: '-' and '_' in place of '+' and '/', with no '=' padding.
    /// </summary>
    public static string Base64UrlEncode(byte[] bytes)
    {
        return Base64Url.EncodeToString(bytes);
    }
}
