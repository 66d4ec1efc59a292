/*
 * Lists the HTTP verbs GET, POST, PUT, PATCH and DELETE.
 */
namespace Minolin.MicroService.ServiceModel.Enums;

public enum HttpMethod
{
    Get,
    Post,
    Put,
    Patch,
    Delete
}
