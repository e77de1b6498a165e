// Stands in for the Shiny package, not served here: the startup class an app hands to Shiny.
using Microsoft.Extensions.DependencyInjection;

namespace Shiny
{
    public abstract class ShinyStartup
    {
        public abstract void ConfigureServices(IServiceCollection services);
    }
}
