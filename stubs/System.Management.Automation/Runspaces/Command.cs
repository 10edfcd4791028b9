// Stands in for System.Management.Automation.Runspaces.Command, CommandParameter and
// CommandParameterCollection of Windows PowerShell.
using System.Collections.ObjectModel;

namespace System.Management.Automation.Runspaces
{
    /// <summary>
    /// One command of a pipeline: its name and parameters.
    /// </summary>
    public class Command
    {
        private readonly CommandParameterCollection parameters = new CommandParameterCollection();

        public Command(string command)
        {
            CommandText = command;
        }

        public string CommandText { get; private set; }

        public CommandParameterCollection Parameters
        {
            get { return parameters; }
        }
    }

    /// <summary>
    /// A parameter of a command: a switch has the value true, a positional one has no name.
    /// </summary>
    public class CommandParameter
    {
        internal CommandParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }
    }

    /// <summary>
    /// The parameters of a command.
    /// </summary>
    public class CommandParameterCollection : Collection<CommandParameter>
    {
        public void Add(string name, object value)
        {
            Add(new CommandParameter(name, value));
        }
    }
}
