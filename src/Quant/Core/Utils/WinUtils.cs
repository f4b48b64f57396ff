using System;

namespace Quant.Core.Utils
{
    public static class WinUtils
    {
        /// <summary>
        /// Sounds the speaker. Only Windows has a tone beep; elsewhere it does nothing.
        /// </summary>
        /// <param name="frequency">Hz (37 to 32767)</param>
        /// <param name="duration">ms</param>
        public static void Beep(int frequency, int duration)
        {
            if (OperatingSystem.IsWindows())
            {
                Console.Beep(frequency, duration);
            }
        }
    }
}
