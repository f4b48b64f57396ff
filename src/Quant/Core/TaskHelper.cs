using System;
using System.Threading.Tasks;

namespace Quant.Core
{
    /// <summary>
    /// Runs work off the caller's thread; a failure is logged rather than lost.
    /// </summary>
    public static class TaskHelper
    {
        public static Task Run(Action action)
        {
            return Task.Run(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    LogHelper.Error("后台任务异常", ex);
                }
            });
        }
    }
}
