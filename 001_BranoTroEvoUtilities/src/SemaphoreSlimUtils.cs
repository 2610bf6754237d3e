using System;
using System.Threading;
using System.Threading.Tasks;
 
namespace BranoTro.Evo.Utilities
{
    /// <summary>
    /// Utility methods for a SemaphoreSlim
    /// </summary>
    public static class SemaphoreSlimUtils {

        /// <summary>
        /// Execute the callback on a background task, waits for the semaphore.
        /// </summary>
        /// <param name="semaphoreSlim"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public static async Task ExecuteWithSemaphoreAsync( this SemaphoreSlim semaphoreSlim, Func<Task> callback ) {
            // Task.Run moves both the wait and the callback onto the thread pool, so the caller
            // never blocks while the semaphore is taken.
            await Task.Run( async () => {
                // The wait sits outside the try, so Release runs only after a slot was actually
                // acquired; callback exceptions still release and reach the caller.
                await semaphoreSlim.WaitAsync();
                try {
                    await callback();
                } finally {
                    semaphoreSlim.Release();
                }
            } );
        }

        /// <summary>
        /// Execute the callback on a background task, waits for the semaphore.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="K"></typeparam>
        /// <param name="semaphoreSlim"></param>
        /// <param name="callback"></param>
        /// <param name="arg"></param>
        /// <returns></returns>
        public static async Task<K> ExecuteWithSemaphoreAsync<T, K>( this SemaphoreSlim semaphoreSlim, Func<T, Task<K>> callback, T arg ) {
            // Same as above, but the callback's result is returned once the slot is released.
            return await Task.Run( async () => {
                await semaphoreSlim.WaitAsync();
                try {
                    return await callback( arg );
                } finally {
                    semaphoreSlim.Release();
                }
            } );
        }
    }
}
