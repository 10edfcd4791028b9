// Stands in for System.Management.Automation.PowerShell of Windows PowerShell: a plain session
// without snap-ins that runs the commands and scripts added to it.
using System;
using System.Collections.ObjectModel;
using System.Management.Automation.Runspaces;

namespace System.Management.Automation
{
    /// <summary>
    /// Runs commands in a runspace of its own, which has no snap-ins loaded.
    /// </summary>
    public class PowerShell : IDisposable
    {
        private readonly Runspace runspace = new Runspace(null, false);
        private readonly Pipeline pipeline;

        private PowerShell()
        {
            runspace.Open();
            pipeline = runspace.CreatePipeline();
        }

        public static PowerShell Create()
        {
            return new PowerShell();
        }

        /// <summary>
        /// Adds a command by name to the pipeline.
        /// </summary>
        public PowerShell AddCommand(string command)
        {
            pipeline.Commands.Add(new Command(command));
            return this;
        }

        /// <summary>
        /// Adds script text, whose commands join the pipeline.
        /// </summary>
        public PowerShell AddScript(string script)
        {
            foreach (Command command in Engine.ScriptParser.Parse(script))
            {
                pipeline.Commands.Add(command);
            }
            return this;
        }

        public Collection<PSObject> Invoke()
        {
            return pipeline.Invoke();
        }

        public void Dispose()
        {
            runspace.Close();
        }
    }
}
