/*
 * Names the kinds of response body: none, JSON, text or binary.
 */
namespace Minolin.MicroService.ServiceModel.Enums;

public enum ReturnType
{
    None,
    Json,
    Text,
    Binary
}
