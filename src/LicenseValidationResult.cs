/*
 * Result of validating a license: a validity flag, error text and payload, built through Success
 * or Failure.
 */
namespace WorkbookComparePro.Licensing;

public sealed record LicenseValidationResult(
    bool Valid,
    string Error,
    LicensePayload? Payload)
{
    public static LicenseValidationResult Success(LicensePayload payload)
    {
        return new LicenseValidationResult(true, string.Empty, payload);
    }

    public static LicenseValidationResult Failure(string error)
    {
        // A failure leaves Payload null.
        return new LicenseValidationResult(false, error, null);
    }
}
