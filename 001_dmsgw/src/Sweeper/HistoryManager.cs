/*
 * Starts and stops the history sweeper, passing TaskStart the AutoDeleteInterval minutes converted
 * to milliseconds; the default 1440 gives 1440 * 60 * 1000 = 86,400,000.
 */
using dmsgw.Config;
using dmsgw.Tasks;
using dmsgwlog;

namespace dmsgw.Sweeper
{
	public class HistoryManager: HistoryDeleteTask
	{
        public void Start()
        {
            ApplicationConfig conf = ApplicationConfig.CreateInstance();

            double dueTime = conf.AutoDeleteInterval * 60 * 1000;//分

            LogUtil.Write(LogUtil.LoggerName.Application, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0301", dueTime);
            
            TaskStart(dueTime);
        }

        public void Stop()
        {
            LogUtil.Write(LogUtil.LoggerName.Application, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0302");
            TaskStop();
        }
	}
}
