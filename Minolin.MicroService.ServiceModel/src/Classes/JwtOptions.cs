/*
 * Holds JWT issuer, audience, signing key and token lifetime in seconds as settable properties.
 */
namespace Minolin.MicroService.ServiceModel.Classes;
internal class JwtOptions
{
    public string Issuer
    { get; set; } = null!;
    public string Audience
    { get; set; } = null!;
    public string SigningKey
    { get; set; } = null!;
    public int ExpirationSeconds { get; set; }
}
