/*
 * Prints the signed envelope of the manifest file args[0] under PEM key args[1], then whether that
 * key pairs with the embedded public key.
 */
using System;
using System.IO;
using WorkbookComparePro.Licensing;

// Usage: dotnet run --project example -- manifest.json release-key.pem
var manifestJson = File.ReadAllText(args[0]);
var privateKeyPem = File.ReadAllText(args[1]);
Console.WriteLine(ReleaseManifestCodec.Sign(manifestJson, privateKeyPem));
var matches = WorkbookCompareProLicenseKeys.PrivateKeyMatches(privateKeyPem, WorkbookCompareProLicenseKeys.PublicKeyPem);
Console.WriteLine($"Key pairs with the embedded PublicKeyPem: {matches}");
