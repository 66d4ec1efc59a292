/*
 * Bundles what reflection found for one web API method: the method itself, its WebApiAttribute,
 * its parameters and any HeaderAttribute instances, all fixed at construction and exposed
 * read-only.
 */
using System.Reflection;

namespace Minolin.MicroService.ServiceModel.Classes;

internal sealed class ApiMethodInfo(
    MethodInfo methodInfo,
    WebApiAttribute apiAttribute,
    ParameterInfo[] parameterInfos,
    IEnumerable<HeaderAttribute> headerAttributes)
{
    public MethodInfo MethodInfo { get; } = methodInfo;
    public WebApiAttribute ApiAttribute { get; } = apiAttribute;
    public ParameterInfo[] ParameterInfos { get; } = parameterInfos;
    public IEnumerable<HeaderAttribute> HeaderAttributes { get; } = headerAttributes;
}
