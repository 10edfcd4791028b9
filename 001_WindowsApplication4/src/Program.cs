using System;

namespace WindowsApplication4
{
    static class Program
    {
        /// <summary>
        /// Form1's constructor reads the command line, runs the mode and ends the process.
        /// </summary>
        [STAThread]
        static void Main()
        {
            new Form1();
        }
    }
}
