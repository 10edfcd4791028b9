// Stands in for System.Management.Automation.PSObject of Windows PowerShell: an output object of a
// command, with its properties reachable by name.
using System;
using System.Collections.Generic;

namespace System.Management.Automation
{
    /// <summary>
    /// An object written by a command: the object itself (BaseObject) and its properties.
    /// </summary>
    public class PSObject
    {
        private readonly object baseObject;
        private readonly Dictionary<string, PSPropertyInfo> properties = new Dictionary<string, PSPropertyInfo>(StringComparer.OrdinalIgnoreCase);

        internal PSObject(object obj)
        {
            baseObject = obj;
        }

        /// <summary>
        /// The object the command wrote.
        /// </summary>
        public object BaseObject
        {
            get { return baseObject; }
        }

        /// <summary>
        /// The properties by name (case-insensitive); a name the object lacks gives null.
        /// </summary>
        public PSMemberInfoCollection<PSPropertyInfo> Properties
        {
            get { return new PSMemberInfoCollection<PSPropertyInfo>(name => Find(name)); }
        }

        /// <summary>
        /// All members by name; the stand-in's objects have properties only.
        /// </summary>
        public PSMemberInfoCollection<PSMemberInfo> Members
        {
            get { return new PSMemberInfoCollection<PSMemberInfo>(name => Find(name)); }
        }

        internal void Add(string name, object value)
        {
            properties[name] = new PSPropertyInfo(value);
        }

        private PSPropertyInfo Find(string name)
        {
            PSPropertyInfo property;
            properties.TryGetValue(name, out property);
            return property;
        }

        public override string ToString()
        {
            return baseObject == null ? string.Empty : baseObject.ToString();
        }
    }

    /// <summary>
    /// A member of a PSObject.
    /// </summary>
    public class PSMemberInfo
    {
        internal PSMemberInfo(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }

    /// <summary>
    /// A property of a PSObject.
    /// </summary>
    public class PSPropertyInfo : PSMemberInfo
    {
        internal PSPropertyInfo(object value) : base(value)
        {
        }
    }

    /// <summary>
    /// Members of one PSObject, looked up by name.
    /// </summary>
    public class PSMemberInfoCollection<T> where T : PSMemberInfo
    {
        private readonly Func<string, PSPropertyInfo> find;

        internal PSMemberInfoCollection(Func<string, PSPropertyInfo> find)
        {
            this.find = find;
        }

        public T this[string name]
        {
            get { return find(name) as T; }
        }
    }
}
