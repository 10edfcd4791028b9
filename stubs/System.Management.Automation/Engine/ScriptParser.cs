// Part of the stand-in for Windows PowerShell: reads the script text that callers hand to
// Runspace.CreatePipeline and PowerShell.AddScript ("Get-X -Status | Where-Object { $_.P -eq $true }").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Management.Automation.Runspaces;
using System.Text;

namespace System.Management.Automation.Engine
{
    /// <summary>
    /// A $name in script text, read from the session when the command runs.
    /// </summary>
    internal class ScriptVariable
    {
        internal ScriptVariable(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }
    }

    /// <summary>
    /// A filter block "{ $_.Property -eq value }".
    /// </summary>
    internal class ScriptFilter
    {
        internal string Property;
        internal string Operator;
        internal object Operand;

        internal bool Matches(PSObject item, object operand)
        {
            // Only -eq is accepted. Real Where-Object blocks take any operator, such as -ne, -like
            // or -match, and any expression.
            if (Operator != "-eq")
            {
                throw new InvalidOperationException("The operator '" + Operator + "' is not supported.");
            }
            PSPropertyInfo property = item.Properties[Property];
            return AreEqual(property == null ? null : property.Value, operand);
        }

        /// <summary>
        /// As PowerShell compares: the right side is taken in the left side's type.
        /// </summary>
        private static bool AreEqual(object left, object right)
        {
            if (left == null || right == null)
            {
                return left == null && right == null;
            }
            if (left is bool)
            {
                return (bool)left == (right is bool ? (bool)right : right.ToString().Length > 0);
            }
            // Anything but a boolean is compared by its text, ignoring case. PowerShell converts
            // the right side to the left side's type, so a Guid or date property compared with a
            // string in another layout can match there but not here.
            return string.Equals(left.ToString(), right.ToString(), StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Turns script text into the commands of a pipeline.
    /// </summary>
    internal static class ScriptParser
    {
        internal static List<Command> Parse(string script)
        {
            List<Command> commands = new List<Command>();
            foreach (string segment in Split(script, '|'))
            {
                List<string> tokens = Tokenize(segment);
                if (tokens.Count == 0)
                {
                    continue;
                }
                Command command = new Command(tokens[0]);
                for (int i = 1; i < tokens.Count; i++)
                {
                    string token = tokens[i];
                    if (IsParameter(token))
                    {
                        string name = token.Substring(1);
                        int colon = name.IndexOf(':');
                        if (colon > 0)
                        {
                            command.Parameters.Add(name.Substring(0, colon), Value(name.Substring(colon + 1)));
                        }
                        else if (i + 1 < tokens.Count && !IsParameter(tokens[i + 1]))
                        {
                            // The next non-parameter token is taken as the value even for a
                            // switch. "Get-MailboxDatabase -Status DB1" gives Status the value DB1
                            // and leaves no Identity, whereas PowerShell knows -Status is a switch
                            // and binds DB1 as the identity.
                            command.Parameters.Add(name, Value(tokens[++i]));
                        }
                        else
                        {
                            command.Parameters.Add(name, true);
                        }
                    }
                    else
                    {
                        command.Parameters.Add(null, Value(token));
                    }
                }
                commands.Add(command);
            }
            return commands;
        }

        private static bool IsParameter(string token)
        {
            return token.Length > 1 && token[0] == '-' && char.IsLetter(token[1]);
        }

        private static object Value(string token)
        {
            if (token.Length >= 2 && (token[0] == '\'' || token[0] == '"') && token[token.Length - 1] == token[0])
            {
                // Both quote kinds give the text exactly as written. PowerShell expands $variables
                // inside double quotes and reads doubled quotes as escapes; neither happens here.
                return token.Substring(1, token.Length - 2);
            }
            if (token.StartsWith("{", StringComparison.Ordinal))
            {
                return Filter(token.Substring(1, token.Length - 2));
            }
            if (token.StartsWith("$", StringComparison.Ordinal))
            {
                string name = token.Substring(1);
                if (name.Equals("true", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                if (name.Equals("false", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                if (name.Equals("null", StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
                return new ScriptVariable(name);
            }
            int number;
            if (int.TryParse(token, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return number;
            }
            return token;
        }

        private static ScriptFilter Filter(string block)
        {
            List<string> tokens = Tokenize(block);
            if (tokens.Count != 3 || !tokens[0].StartsWith("$_.", StringComparison.Ordinal))
            {
                throw new InvalidOperationException("The script block {" + block + "} is not supported.");
            }
            ScriptFilter filter = new ScriptFilter();
            filter.Property = tokens[0].Substring(3);
            filter.Operator = tokens[1].ToLowerInvariant();
            filter.Operand = Value(tokens[2]);
            return filter;
        }

        /// <summary>
        /// Splits on a separator outside quotes and braces.
        /// </summary>
        private static List<string> Split(string text, char separator)
        {
            List<string> parts = new List<string>();
            StringBuilder current = new StringBuilder();
            int depth = 0;
            char quote = '\0';
            foreach (char c in text)
            {
                if (quote != '\0')
                {
                    if (c == quote)
                    {
                        quote = '\0';
                    }
                }
                else if (c == '\'' || c == '"')
                {
                    quote = c;
                }
                else if (c == '{')
                {
                    depth++;
                }
                else if (c == '}')
                {
                    depth--;
                }
                else if (c == separator && depth == 0)
                {
                    parts.Add(current.ToString());
                    current.Length = 0;
                    continue;
                }
                current.Append(c);
            }
            parts.Add(current.ToString());
            return parts;
        }

        /// <summary>
        /// Words, quoted strings and whole {blocks}; a block also starts a new token when a word
        /// runs into it ("where-Object{").
        /// </summary>
        private static List<string> Tokenize(string text)
        {
            List<string> tokens = new List<string>();
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }
                int start = i;
                if (c == '\'' || c == '"')
                {
                    int end = text.IndexOf(c, i + 1);
                    i = end < 0 ? text.Length : end + 1;
                }
                else if (c == '{')
                {
                    int depth = 0;
                    do
                    {
                        if (text[i] == '{')
                        {
                            depth++;
                        }
                        else if (text[i] == '}')
                        {
                            depth--;
                        }
                        i++;
                    }
                    while (i < text.Length && depth > 0);
                }
                else
                {
                    while (i < text.Length && !char.IsWhiteSpace(text[i]) && text[i] != '{')
                    {
                        i++;
                    }
                }
                tokens.Add(text.Substring(start, i - start));
            }
            return tokens;
        }
    }
}
