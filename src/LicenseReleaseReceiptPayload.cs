/*
 * Holds a release receipt and the result of checking one. The receipt copies the license's
 * identity fields and adds its own receipt data. The result record pairs a validity flag and error
 * text with the receipt and license, and its two factories fill these fields consistently.
 */
using System;

namespace WorkbookComparePro.Licensing;

public sealed record LicenseReleaseReceiptPayload
{
    public int FormatVersion { get; init; } = 2;
    public string ProductId { get; init; } = string.Empty;
    public string ReceiptId { get; init; } = string.Empty;
    public string LicenseId { get; init; } = string.Empty;
    public string CustomerName { get; init; } = string.Empty;
    public string InstallationId { get; init; } = string.Empty;
    public string LicenseFingerprint { get; init; } = string.Empty;
    public DateTimeOffset ReleasedAtUtc { get; init; }
    public string LicenseCode { get; init; } = string.Empty;
    public string ReleaseProof { get; init; } = string.Empty;
}

/// <summary>
/// Positional record: callers that use the constructor directly and leave out UsesLegacyProof get
/// false.
/// </summary>
public sealed record LicenseReleaseValidationResult(
    bool Valid,
    string Error,
    LicenseReleaseReceiptPayload? Receipt,
    LicensePayload? License,
    bool UsesLegacyProof = false)
{
    /// <summary>
    /// A success always has an empty error string and carries the receipt and license it was given.
    /// </summary>
    public static LicenseReleaseValidationResult Success(
        LicenseReleaseReceiptPayload receipt,
        LicensePayload license,
        bool usesLegacyProof)
    {
        return new LicenseReleaseValidationResult(true, string.Empty, receipt, license, usesLegacyProof);
    }

    /// <summary>
    /// A failure keeps only the error text: Receipt and License are null and UsesLegacyProof is
    /// false.
    /// </summary>
    public static LicenseReleaseValidationResult Failure(string error)
    {
        return new LicenseReleaseValidationResult(false, error, null, null, false);
    }
}
