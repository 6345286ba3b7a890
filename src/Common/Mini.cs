using System;

namespace CallaRix.Common
{
    /// <summary>
    /// The log's entry points.
    /// </summary>
    public static class Mini
    {
        public static void Info(String msg)
        {
            Console.WriteLine(msg);
        }
    }
}
