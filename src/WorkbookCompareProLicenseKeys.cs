/*
 * Holds an embedded RSA public key and checks whether a private key belongs to a given public key
 * by comparing the SHA-256 hashes of their public-key encodings.
 */
using System.Security.Cryptography;

namespace WorkbookComparePro.Licensing;

public static class WorkbookCompareProLicenseKeys
{
    /// <summary>
    /// The PUBLIC KEY label marks a SubjectPublicKeyInfo encoding, which RSA.ImportFromPem accepts.
    /// </summary>
    public const string PublicKeyPem = "-----BEGIN PUBLIC KEY-----\n" +
        "MIIBojANBgkqhkiG9w0BAQEFAAOCAY8AMIIBigKCAYEApyFD4BJUr8i3BbCNOBTT\n" +
        "Vr3EYvqaTvo/KeZrGOb2j0Xu2EH4iw1Ep2MlkDDMoqX0HUyjjaWvXADi9E7D6JwS\n" +
        "XWILh+KICS59M6HwIwLYa9xZ2M2T6XsVmYe3DHvZvkqNKn1gPTi2W7pak8tDJIlh\n" +
        "jO0Yqc7fgrySfBo2EKZ7o9EPBQOBOpMLtOPRD8Srgqn2XTrycytEKsd3z99KSDmt\n" +
        "Vty5aYeZsBloMnCgpsSl8M53YTBY0JbOMk0s3WI5AZLdZR9cWgqoLhHJYtvXpSec\n" +
        "I5OsLGEjW2ti1f2asQNlJqO/URH1Dphc8AbexZ/kqwzQEoL2udbDaUDrRVrNBLr0\n" +
        "xEHxXV7IPproHizwMR/aWiUgVElXDWMNfBj4tRqGVFpEV6V1QF3LeldqM644pDht\n" +
        "PkqFGDgc3whpXOL4fKgOpqYOnqpZmEyjGixN9sMX9bwMy03YAol2qW4XgoBjIgjM\n" +
        "Vt6fMeaQ5duTw+3YyuZIHoZne1sfx2BtOPT0oGQDN2xFAgMBAAE=\n" +
        "-----END PUBLIC KEY-----";

    public static bool PrivateKeyMatches(string privateKeyPem, string expectedPublicKeyPem)
    {
        using var privateKey = RSA.Create();
        // If either PEM string is malformed or unsupported, ImportFromPem throws, so the method
        // raises an exception instead of returning false.
        privateKey.ImportFromPem(privateKeyPem);
        using var publicKey = RSA.Create();
        publicKey.ImportFromPem(expectedPublicKeyPem);
        // Exporting SubjectPublicKeyInfo from the private key gives its public half in the same
        // encoding as the expected key, so a matching pair yields identical bytes.
        var privatePublicKey = privateKey.ExportSubjectPublicKeyInfo();
        var expectedPublicKey = publicKey.ExportSubjectPublicKeyInfo();
        return CryptographicOperations.FixedTimeEquals(
            SHA256.HashData(privatePublicKey),
            SHA256.HashData(expectedPublicKey));
    }
}
