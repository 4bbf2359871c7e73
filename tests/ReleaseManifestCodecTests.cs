/*
 * Tests the manifest signer: its JSON envelope carries the manifest's unaltered UTF-8 bytes and a
 * PSS SHA-256 signature over format, dot and payload, and it refuses empty, oversized or
 * non-object manifests and 2048-bit keys.
 */
using System.Buffers.Text;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using WorkbookComparePro.Licensing;
using Xunit;

namespace WorkbookComparePro.Licensing.Tests;

/// <summary>
/// Signing a release manifest and the inputs it refuses.
/// </summary>
public class ReleaseManifestCodecTests
{
    /// <summary>
    /// One 3072-bit key shared by both tests, so the costly generation runs once.
    /// </summary>
    private static readonly RSA Key = RSA.Create(3072);

    [Fact]
    public void SignKeepsExactBytesAndSignsFormatDotPayload()
    {
        // Odd spacing and a non-ASCII character show the payload is neither re-serialized nor
        // normalized.
        var manifest = "{ \"name\" :  \"Café\",\n  \"version\": \"1.0\" }";

        using var envelope = JsonDocument.Parse(ReleaseManifestCodec.Sign(manifest, Key.ExportPkcs8PrivateKeyPem()));

        var root = envelope.RootElement;
        Assert.Equal("WCPU1", root.GetProperty("format").GetString());
        var payload = root.GetProperty("payload").GetString()!;
        Assert.Equal(Encoding.UTF8.GetBytes(manifest), Base64Url.DecodeFromChars(payload));
        var signature = Base64Url.DecodeFromChars(root.GetProperty("signature").GetString()!);
        using var publicKey = RSA.Create();
        publicKey.ImportFromPem(Key.ExportSubjectPublicKeyInfoPem());
        Assert.True(publicKey.VerifyData(
            Encoding.UTF8.GetBytes("WCPU1." + payload), signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pss));
    }

    [Fact]
    public void SignRefusesBadSizeShapeAndWeakKey()
    {
        var pem = Key.ExportPkcs8PrivateKeyPem();
        // 6 + 65528 + 2 ASCII characters give exactly 65536 bytes, a size the signer must still
        // accept.
        var atLimit = "{\"a\":\"" + new string('x', 64 * 1024 - 8) + "\"}";
        Assert.Equal(64 * 1024, Encoding.UTF8.GetByteCount(atLimit));
        ReleaseManifestCodec.Sign(atLimit, pem);

        Assert.Throws<InvalidDataException>(() => ReleaseManifestCodec.Sign(string.Empty, pem));
        // Adding é, two UTF-8 bytes, pushes the same manifest to 65538 bytes, over the limit.
        Assert.Throws<InvalidDataException>(() => ReleaseManifestCodec.Sign(atLimit.Replace("x\"", "xé\""), pem));
        Assert.Throws<InvalidDataException>(() => ReleaseManifestCodec.Sign("[1, 2]", pem));
        using var weakKey = RSA.Create(2048);
        // Refused for key size alone, since the manifest is a valid object.
        Assert.Throws<CryptographicException>(() => ReleaseManifestCodec.Sign("{}", weakKey.ExportPkcs8PrivateKeyPem()));
    }
}
