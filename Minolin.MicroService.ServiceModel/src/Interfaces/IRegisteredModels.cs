/*
 * Exposes a sequence of model types supplied by an implementer.
 */
namespace Minolin.MicroService.ServiceModel.Interfaces;

public interface IRegisteredModels
{
    IEnumerable<Type> RegisteredModels { get; }
}
