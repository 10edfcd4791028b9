// Stands in for System.Management.Automation.Runspaces.Runspace and SessionStateProxy of Windows
// PowerShell: a session whose commands run against the stand-in's Exchange organisation.
using System;
using System.Collections.Generic;
using System.Management.Automation.Engine;

namespace System.Management.Automation.Runspaces
{
    /// <summary>
    /// A session: its variables and the commands it knows (Exchange cmdlets when the Exchange
    /// snap-in is loaded or the session is a remote Exchange one).
    /// </summary>
    public class Runspace : IDisposable
    {
        private readonly SessionStateProxy sessionState = new SessionStateProxy();
        private bool opened;

        internal Runspace(RunspaceConfiguration configuration, bool exchange)
        {
            ExchangeCommands = exchange || (configuration != null && configuration.HasExchangeSnapIn);
        }

        internal bool ExchangeCommands { get; private set; }

        public SessionStateProxy SessionStateProxy
        {
            get { return sessionState; }
        }

        public void Open()
        {
            opened = true;
        }

        public void Close()
        {
            opened = false;
        }

        public void Dispose()
        {
            Close();
        }

        public Pipeline CreatePipeline()
        {
            return new Pipeline(this);
        }

        /// <summary>
        /// A pipeline holding the commands of the given script text.
        /// </summary>
        public Pipeline CreatePipeline(string command)
        {
            Pipeline pipeline = new Pipeline(this);
            foreach (Command parsed in ScriptParser.Parse(command))
            {
                pipeline.Commands.Add(parsed);
            }
            return pipeline;
        }

        internal void CheckOpened()
        {
            if (!opened)
            {
                throw new InvalidOperationException("The runspace is not opened.");
            }
        }
    }

    /// <summary>
    /// The variables of a session, which scripts read as $name.
    /// </summary>
    public class SessionStateProxy
    {
        private readonly Dictionary<string, object> variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public void SetVariable(string name, object value)
        {
            variables[name] = value;
        }

        internal object GetVariable(string name)
        {
            object value;
            variables.TryGetValue(name, out value);
            return value;
        }
    }
}
