/*
 * Provides character set names as read-only strings, each already wrapped in double quotes so
 * callers can use them without adding quoting themselves.
 */
namespace Minolin.Core.SDK.SMS;

public static class Sim800GsmCharSet
{
    public static readonly string Gsm = "\"GSM\"";
    public static readonly string Ucs2 = "\"UCS2\"";
    public static readonly string Ira = "\"IRA\"";
    public static readonly string Hex = "\"HEX\"";
    public static readonly string Pccp = "\"PCCP\"";
    public static readonly string Pcdn = "\"PCDN\"";
    public static readonly string Iso8859_1 = "\"8859-1\"";
}
