// Stands in for System.Management.Automation.Runspaces.Pipeline and CommandCollection of Windows
// PowerShell: commands run one after another, each taking the previous one's output.
using System;
using System.Collections.ObjectModel;
using System.Management.Automation.Engine;

namespace System.Management.Automation.Runspaces
{
    /// <summary>
    /// A list of commands run in a runspace, the output of each going to the next.
    /// </summary>
    public class Pipeline : IDisposable
    {
        private readonly CommandCollection commands = new CommandCollection();

        internal Pipeline(Runspace runspace)
        {
            Runspace = runspace;
        }

        public Runspace Runspace { get; private set; }

        public CommandCollection Commands
        {
            get { return commands; }
        }

        /// <summary>
        /// Runs the commands and returns what the last one wrote.
        /// </summary>
        public Collection<PSObject> Invoke()
        {
            Runspace.CheckOpened();
            Collection<PSObject> output = null;
            foreach (Command command in commands)
            {
                output = ExchangeShell.Run(Runspace, command, output);
            }
            return output ?? new Collection<PSObject>();
        }

        public void Stop()
        {
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The commands of a pipeline.
    /// </summary>
    public class CommandCollection : Collection<Command>
    {
    }
}
