/*
 * Checks that PrivateKeyMatches accepts a private key only against its own public half, rejects a
 * fresh key against the embedded public key, and throws on PEM holding no key.
 */
using System;
using System.Security.Cryptography;
using WorkbookComparePro.Licensing;
using Xunit;

namespace WorkbookComparePro.Licensing.Tests;

/// <summary>
/// Pairing a private signing key with a public key.
/// </summary>
public class LicenseKeysTests
{
    [Fact]
    public void PrivateKeyMatchesOnlyItsOwnPublicHalf()
    {
        using var key = RSA.Create(3072);
        // Exported as PKCS#1 PEM, unlike the PKCS#8 form used in the manifest tests.
        var privateKeyPem = key.ExportRSAPrivateKeyPem();

        Assert.True(WorkbookCompareProLicenseKeys.PrivateKeyMatches(privateKeyPem, key.ExportSubjectPublicKeyInfoPem()));
        Assert.False(WorkbookCompareProLicenseKeys.PrivateKeyMatches(privateKeyPem, WorkbookCompareProLicenseKeys.PublicKeyPem));
        Assert.Throws<ArgumentException>(() => WorkbookCompareProLicenseKeys.PrivateKeyMatches(
            "-----BEGIN CERTIFICATE-----\nAAAA\n-----END CERTIFICATE-----", WorkbookCompareProLicenseKeys.PublicKeyPem));
    }
}
