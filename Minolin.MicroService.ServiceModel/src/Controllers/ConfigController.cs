/*
 * Declares a class tagged with a Controller attribute named Config.
 */
using Minolin.MicroService.LoggerClient;
using System.Collections.Concurrent;

namespace Minolin.MicroService.ServiceModel.Controllers;
[Controller("Config")]
public class ConfigController
{
}
