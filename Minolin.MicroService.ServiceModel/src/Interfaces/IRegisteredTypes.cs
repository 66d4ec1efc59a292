/*
 * Exposes a sequence of types supplied by an implementer for registration.
 */
namespace Minolin.MicroService.ServiceModel.Interfaces;

public interface IRegisteredTypes
{
    IEnumerable<Type> RegisteredTypes { get; }
}
