using System.Reflection;
using System.Windows.Forms;

namespace Tests.UserControls
{
    internal static class UIThread
    {
        /// <summary>
        /// Makes the calling thread the one that a WindowsFormsSynchronizationContext posts to, as
        /// the program's UI thread is. Mono posts the work of every such context through one control
        /// made on the thread of the first one, which in a full run is another test's thread.
        /// </summary>
        public static void OfThisTest()
        {
            FieldInfo marshaller = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static);
            if (marshaller != null)
            {
                Control here = new Control();
                here.CreateControl();
                marshaller.SetValue(null, here);
            }
        }
    }
}
