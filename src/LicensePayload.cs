/*
 * Immutable license data held in a record with init-only properties, so instances are built with
 * object initializers and compared by value.
 */
using System;

namespace WorkbookComparePro.Licensing;

public sealed record LicensePayload
{
    public int FormatVersion { get; init; } = 2;
    public string ProductId { get; init; } = string.Empty;
    public string LicenseId { get; init; } = string.Empty;
    public string CustomerName { get; init; } = string.Empty;
    public string CustomerEmail { get; init; } = string.Empty;
    public string InstallationId { get; init; } = string.Empty;
    public string LicenseType { get; init; } = "perpetual";
    public int MaximumMajorVersion { get; init; } = 1;
    public DateTimeOffset IssuedAtUtc { get; init; }
    /// <summary>
    /// Nullable, so an unset expiry stays null, while an unset IssuedAtUtc holds
    /// default(DateTimeOffset) instead.
    /// </summary>
    public DateTimeOffset? ExpiresAtUtc { get; init; }
    public string ReleaseVerifier { get; init; } = string.Empty;
}
