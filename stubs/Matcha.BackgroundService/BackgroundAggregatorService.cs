// Stands in for the Matcha.BackgroundService package, not served here: runs the periodic tasks
// that were added, in the background, once the service is started.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Matcha.BackgroundService
{
    public interface IPeriodicTask
    {
        TimeSpan Interval { get; set; }
        Task<bool> StartJob();
    }

    public static class BackgroundAggregatorService
    {
        static readonly List<Func<IPeriodicTask>> factories = new List<Func<IPeriodicTask>>();
        static bool started;

        public static void Add(Func<IPeriodicTask> factory)
        {
            factories.Add(factory);
        }

        /// <summary>
        /// One service a process: starting it again leaves the running tasks as they are.
        /// </summary>
        public static void StartBackgroundService()
        {
            if (started)
            {
                return;
            }
            started = true;
            foreach (var factory in factories)
            {
                var task = factory();
                Task.Run(async () =>
                {
                    while (await task.StartJob())
                    {
                        await Task.Delay(task.Interval);
                    }
                });
            }
        }
    }
}
