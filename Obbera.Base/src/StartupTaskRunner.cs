/*
 * Runs startup tasks in enumeration order, logging each; only a CriticalStartupFailureException
 * stops the run and propagates, while any other exception is logged and the next task runs.
 */
using System;
using System.Collections.Generic;
using Common.Logging;

namespace Obbera.Base
{
    public class StartupTaskRunner
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        private readonly IEnumerable<IStartupTask> _tasks;

        public StartupTaskRunner(IEnumerable<IStartupTask> tasks)
        {
            _tasks = tasks;
        }

        public void Run()
        {
            foreach (var task in _tasks)
            {
                try
                {
                    Log.Info("About to run startup task " + task.GetType().Name);
                    task.Run();
                }
                catch (CriticalStartupFailureException cex)
                {
                    Log.Error("startup task " + task.GetType().Name + " critical failure, will rethrow", cex);
                    throw;
                }
                catch (Exception ex)
                {
                    Log.Error("startup task " + task.GetType().Name + " failed without a critical exception", ex);
                }
            }
        }
    }
}
