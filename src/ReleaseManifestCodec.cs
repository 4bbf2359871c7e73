/*
 * Checks that a UTF-8 JSON manifest is a non-empty object of at most 64 KiB, signs it with an RSA
 * key of at least 3,072 bits using SHA-256 and PSS, and returns a JSON envelope holding the format
 * tag, the encoded manifest and the signature.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace WorkbookComparePro.Licensing;

/// <summary>Creates signed update manifests.</summary>
public static class ReleaseManifestCodec
{
    private const string Format = "WCPU1";

    /// <summary>Signs a release manifest while preserving the exact manifest bytes.</summary>
    /// <param name="manifestJson">The exact JSON manifest bytes to sign.</param>
    /// <param name="privateKeyPem">The private release-signing key in PEM format.</param>
    /// <returns>A self-contained JSON envelope.</returns>
    public static string Sign(string manifestJson, string privateKeyPem)
    {
        var bytes = Encoding.UTF8.GetBytes(manifestJson);
        // Empty input and anything over 65,536 UTF-8 bytes are rejected before parsing.
        if (bytes.Length is > 64 * 1024 or 0)
        {
            throw new InvalidDataException("The release manifest has an unsupported size.");
        }

        // Parsing only validates; the original bytes are what get signed, so whitespace and key
        // order are kept.
        using var document = JsonDocument.Parse(bytes);
        if (document.RootElement.ValueKind != JsonValueKind.Object)
        {
            throw new InvalidDataException("The release manifest must be an object.");
        }

        var payload = LicenseTokenCodec.Base64UrlEncode(bytes);
        using var rsa = RSA.Create();
        rsa.ImportFromPem(privateKeyPem);
        // The size check runs after import, so smaller keys are refused before any signing.
        if (rsa.KeySize < 3072)
        {
            throw new CryptographicException("The release signing key must be at least 3,072 bits.");
        }

        // The signature covers the format tag, a dot and the encoded payload, not the raw
        // manifest.
        var signature = rsa.SignData(SigningBytes(payload), HashAlgorithmName.SHA256, RSASignaturePadding.Pss);
        var envelope = new Envelope(Format, payload, LicenseTokenCodec.Base64UrlEncode(signature));
        return JsonSerializer.Serialize(envelope, Options);
    }

    /// <summary>
    /// Camel case makes the envelope keys format, payload and signature.
    /// </summary>
    private static readonly JsonSerializerOptions Options = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        UnmappedMemberHandling = JsonUnmappedMemberHandling.Disallow
    };

    private static byte[] SigningBytes(string payload) => Encoding.UTF8.GetBytes($"{Format}.{payload}");

    private sealed record Envelope(string Format, string Payload, string Signature);
}
