/**
    模块说明:
        Profile用于统计一段代码执行所耗费的时间;
        调用start()时开始计算, 调用end()时结束计算, 耗时达到100毫秒时打印警告;
        使用方法为在需要统计的代码段开始处调用start(), 代码段执行完毕后调用end();
 */

namespace KBEngine
{
    /*
        Profile用于统计一段代码执行所耗费的时间;
     */
    public class Profile
    {
        /// <summary>
        /// Wall-clock time captured by start(); end() measures elapsed time from it.
        /// </summary>
        private System.DateTime startTime;

        private string _name = System.String.Empty; 

        public Profile(string name)
        {
            _name = name;
        }

        ~Profile()
        {
        }

        public void start()
        {
            startTime = System.DateTime.Now;
        }

        /// <summary>
        /// Logs a warning only when the elapsed time is 100 ms or more. For example, 120 ms prints
        /// a warning and 99.9 ms prints nothing.
        /// </summary>
        public void end()
        {
            System.TimeSpan span = System.DateTime.Now - startTime;

            if(span.TotalMilliseconds >= 100)
            	Dbg.WARNING_MSG("Profile::profile(): '" + _name + "' took " + span.TotalMilliseconds + " ms");
        }
    }
}
