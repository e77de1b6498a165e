/*
 * Shiny startup hook whose ConfigureServices registers nothing.
 */
using Matcha.BackgroundService;
using Microsoft.Extensions.DependencyInjection;
using Shiny;

namespace Seldatro
{
    public class MyStartup : ShinyStartup
    {
        public override void ConfigureServices(IServiceCollection services)
        {
        }
    }
}
