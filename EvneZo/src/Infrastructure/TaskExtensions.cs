using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace EvneZo.Infrastructure
{
    public static class TaskExtensions
    {
        /// <summary>Awaits without coming back to the caller's context (ConfigureAwait(false)).</summary>
        public static ConfiguredTaskAwaitable DiscardContext(this Task task) => task.ConfigureAwait(false);

        public static ConfiguredTaskAwaitable<T> DiscardContext<T>(this Task<T> task) => task.ConfigureAwait(false);

        /// <summary>Awaits and comes back to the caller's (UI) context (ConfigureAwait(true)).</summary>
        public static ConfiguredTaskAwaitable CaptureContext(this Task task) => task.ConfigureAwait(true);

        public static ConfiguredTaskAwaitable<T> CaptureContext<T>(this Task<T> task) => task.ConfigureAwait(true);

        /// <summary>
        /// Lets the task run on without awaiting it; a failure is logged through the registered
        /// ILoggerService instead of being lost or crashing the app.
        /// </summary>
        public static async void SafeFireAndForget(this Task task)
        {
            try
            {
                await task.ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                AppBootstrap.LogException(ex);
            }
        }
    }
}
