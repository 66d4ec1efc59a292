/*
 * Collects MIME type strings as compile-time constants so callers need not repeat the literals;
 * WebController falls back to ApplicationOctetStream when no content type matches a file's
 * extension. Because these are const, their values are copied into calling assemblies when those
 * assemblies are compiled.
 */
namespace Minolin.MicroService.ServiceModel;

public static class ContentTypes
{
    public const string ApplicationOctetStream = "application/octet-stream";
    public const string ApplicationJson = "application/json";
    public const string ApplicationProblemJson = "application/problem+json";
    public const string ApplicationPDF = "application/pdf";
    public const string ApplicationZip = "application/zip";
    public const string ApplicationXWwwFormUrlencoded = "application/x-www-form-urlencoded";
    public const string ImageGif = "image/gif";
    public const string ImageJpeg = "image/jpeg";
    public const string ImagePng = "image/png";
    public const string ImageSvg = "image/svg+xml";
    public const string TextCsv = "text/csv";
    public const string TextHtml = "text/html";
    public const string TextPlain = "text/plain";
    public const string TextXml = "text/xml";
}
