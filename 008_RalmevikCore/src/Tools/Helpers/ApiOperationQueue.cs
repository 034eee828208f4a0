/*
 * Runs queued API operations one at a time in FIFO order, removing each only after it succeeds.
 * Failures are logged; a non-critical failure is dropped, while a critical one stays at the head
 * until the callback decides whether to retry.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.Tools.Helpers
{
    public class ApiOperationQueue : Queue<OperationTask>
    {
        private readonly ILogger _logger;

        public ApiOperationQueue(ILogger logger)
        {
            _logger = logger;
        }

        public ApiOperationQueue(ILogger logger, IEnumerable<OperationTask> collection) : base(collection)
        {
            _logger = logger;
        }

        public ApiOperationQueue(ILogger logger, int capacity) : base(capacity)
        {
            _logger = logger;
        }

        public async Task ProcessOperationsAsync(Func<OperationTask, Exception, Task<bool>> onCriticalError)
        {
            while(Count > 0)
            {
                var nextOperation = Peek();
                try
                {
                    await nextOperation.Action();
                    // Dequeue comes after the await, so a failing operation is still at the head
                    // when the catch block runs.
                    Dequeue();
                }
                catch(Exception e)
                {
                    //log error
                    _logger.Error(e);

                    if(nextOperation.IsCritical)
                    {
                        var operation = Peek();
                        if (await onCriticalError.Invoke(operation, e))
                        {
                            // A true answer retries by re-entering processing with the failed
                            // operation still first. If that inner call later returns on false,
                            // this loop resumes with the same head.
                            await ProcessOperationsAsync(onCriticalError);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        Dequeue();
                    }
                }
            }
        }
    }
}
