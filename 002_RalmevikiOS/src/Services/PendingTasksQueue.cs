/*
 * Priority queue of image loader tasks, each ranked by an int priority.
 */
namespace Ralmevik.iOS.Services
{
    public class PendingTasksQueue : global::FFImageLoading.Concurrency.SimplePriorityQueue<global::Ralmevik.iOS.Services.IImageLoaderTask, int>
    {
        public PendingTasksQueue()
        {
        }
    }
}
