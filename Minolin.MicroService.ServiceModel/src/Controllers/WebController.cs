using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using System.Reflection;
namespace Minolin.MicroService.ServiceModel.Controllers;

[Controller("web")]
public class WebController
{
    /// <summary>
    /// Manifest resource prefix built from names, so it tracks renames; it resolves to the httpdocs
    /// folder of this assembly.
    /// </summary>
    private readonly string prvPath = $"{nameof(Minolin)}.{nameof(Minolin.MicroService)}.{nameof(ServiceModel)}.httpdocs";
    /// <summary>
    /// Actions hand their body back through an out parameter, and the attribute gives the content
    /// type; a named resource is sent as it is stored, with the content type of its extension.
    /// </summary>
    [HttpGet(null, "text/html", false)]
    public IResult Get(string? fileName, out string data)
    {
        var currentAssembly = Assembly.GetExecutingAssembly();
        string result = string.Empty;
        // An empty or whitespace file name serves index.html.
        if (string.IsNullOrWhiteSpace(fileName))
        {
            Stream? stream = currentAssembly.GetManifestResourceStream(prvPath + ".index.html");
            if (stream != null)
            {
                using StreamReader streamReader = new(stream);
                result = streamReader.ReadToEnd();
            }
        }
        else
        {
            // Manifest resource names use dots for folders, so "css/site.css" becomes
            // "css.site.css".
            fileName = fileName.Replace('/', '.');
            Stream? stream = currentAssembly.GetManifestResourceStream(prvPath + '.' + fileName);

            // A missing resource leaves the data empty, but the result is still Ok.
            if (stream != null)
            {
                new FileExtensionContentTypeProvider().TryGetContentType(fileName, out string? contentType);
                data = result;
                return Results.Stream(stream, contentType ?? ContentTypes.ApplicationOctetStream);
            }
        }
        data = result;
        return Results.Ok();
    }
}
