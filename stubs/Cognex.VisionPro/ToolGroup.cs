// Stand-in for the machine-vision SDK's tool group and terminals (see README): an ordered collection of
// tools run in turn, and terminals (member paths) kept in a tool's user data and read by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace Cognex.VisionPro
{
    public class CogCollectionInsertEventArgs : EventArgs
    {
        public CogCollectionInsertEventArgs(int index, object value)
        {
            Index = index;
            Value = value;
        }

        public int Index { get; private set; }
        public object Value { get; private set; }
    }

    public class CogCollectionRemoveEventArgs : CogCollectionInsertEventArgs
    {
        public CogCollectionRemoveEventArgs(int index, object value)
            : base(index, value)
        {
        }
    }

    public delegate void CogCollectionInsertEventHandler(object sender, CogCollectionInsertEventArgs e);

    public delegate void CogCollectionRemoveEventHandler(object sender, CogCollectionRemoveEventArgs e);
}

namespace Cognex.VisionPro.ToolGroup
{
    [Serializable]
    public class CogToolCollection : CollectionBase
    {
        [field: NonSerialized]
        public event CogCollectionInsertEventHandler InsertedItem;

        [field: NonSerialized]
        public event CogCollectionRemoveEventHandler RemovedItem;

        /// <summary>
        /// Indexed by position only. The SDK's tool collection can also be indexed by tool name.
        /// </summary>
        public CogToolBase this[int index]
        {
            get { return (CogToolBase)List[index]; }
        }

        public void Add(CogToolBase tool)
        {
            List.Add(tool);
        }

        public void Remove(CogToolBase tool)
        {
            List.Remove(tool);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            if (InsertedItem != null)
                InsertedItem(this, new CogCollectionInsertEventArgs(index, value));
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            if (RemovedItem != null)
                RemovedItem(this, new CogCollectionRemoveEventArgs(index, value));
        }
    }

    /// <summary>Runs its tools in order; fails when one of them fails.</summary>
    [Serializable]
    public class CogToolGroup : CogToolBase
    {
        private CogToolCollection tools = new CogToolCollection();

        public CogToolGroup()
        {
        }

        /// <summary>A group holding copies of the other group's tools.</summary>
        public CogToolGroup(CogToolGroup other)
            : base(other)
        {
            foreach (CogToolBase tool in other.tools)
                tools.Add((CogToolBase)((ICloneable)tool).Clone());
        }

        protected CogToolGroup(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public CogToolCollection Tools
        {
            get { return tools; }
        }

        protected override CogToolResultConstants InternalRun(ref string message)
        {
            foreach (CogToolBase tool in tools)
            {
                tool.Run();
                if (tool.RunResult != CogToolResultConstants.Accept)
                {
                    message = tool.Name + ": " + tool.RunMessage;
                    return CogToolResultConstants.Error;
                }
            }
            return CogToolResultConstants.Accept;
        }

        protected override void InternalCreateLastRunRecord(ICogRecord newRecord, int lastRunRecordEnable,
            int lastRunRecordDiagEnable)
        {
            foreach (CogToolBase tool in tools)
                newRecord.SubRecords.Add(tool.CreateLastRunRecord());
        }
    }
}

namespace Cognex.VisionPro.Implementation
{
    /// <summary>Names the output a host shows by default; only hosts read it.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class CogDefaultToolOutputTerminalAttribute : Attribute
    {
        public CogDefaultToolOutputTerminalAttribute(int display, string path, string name)
        {
        }
    }
}

namespace Cognex.VisionPro.Implementation.Internal
{
    /// <summary>
    /// A terminal is a member path, a dotted chain of properties or fields each with an optional [n] index
    /// (for example Tools[0].OutputImage), packed with a display name.
    /// </summary>
    public static class CogToolTerminals
    {
        private const string OutputTerminalsKey = "OutputTerminals";
        private const string InputTerminalsKey = "InputTerminals";
        private const char Separator = '|';

        public static string FormatTerminal(string path, string name)
        {
            return path + Separator + name;
        }

        public static string GetTerminalPath(string terminal)
        {
            return terminal.Split(Separator)[0];
        }

        public static void SetToolOutputTerminals(CogToolBase tool, string[] terminals)
        {
            tool.UserData[OutputTerminalsKey] = terminals;
        }

        public static void SetToolInputTerminals(CogToolBase tool, string[] terminals)
        {
            tool.UserData[InputTerminalsKey] = terminals;
        }

        public static string[] GetToolOutputTerminals(CogToolBase tool)
        {
            return (string[])tool.UserData[OutputTerminalsKey];
        }

        public static string[] GetToolInputTerminals(CogToolBase tool)
        {
            return (string[])tool.UserData[InputTerminalsKey];
        }

        public static MemberInfo[] ConvertPathToMemberInfos(object root, string path)
        {
            List<MemberInfo> members = new List<MemberInfo>();
            Walk(root, path, members);
            return members.ToArray();
        }

        public static Type GetReturnType(MemberInfo member)
        {
            PropertyInfo property = member as PropertyInfo;
            if (property != null)
                return property.PropertyType;
            FieldInfo field = member as FieldInfo;
            return field != null ? field.FieldType : ((MethodInfo)member).ReturnType;
        }

        /// <summary>The value at the end of the path; this stand-in reads it the same way whatever the flag.</summary>
        public static object GetValue(object root, string path, bool flag)
        {
            return Walk(root, path, new List<MemberInfo>());
        }

        private static object Walk(object root, string path, List<MemberInfo> members)
        {
            object value = root;
            Type type = root.GetType();
            foreach (string part in path.Split('.'))
            {
                // Only a plain name with an optional numeric index matches. The SDK's member paths
                // also allow string keys such as Item["name"] and method calls, which here end in
                // the ArgumentException below.
                Match match = Regex.Match(part, @"^(\w+)(\[(\d+)\])?$");
                string name = match.Groups[1].Value;
                MemberInfo member = match.Success ? (MemberInfo)type.GetProperty(name) ?? type.GetField(name) : null;
                if (member == null)
                    throw new ArgumentException("No member '" + part + "' in " + type.Name, "path");
                members.Add(member);
                type = GetReturnType(member);
                if (value != null)
                    value = member is PropertyInfo ? ((PropertyInfo)member).GetValue(value, null) : ((FieldInfo)member).GetValue(value);
                if (match.Groups[3].Success)
                {
                    PropertyInfo item = type.GetProperty("Item", new Type[] { typeof(int) });
                    type = item != null ? item.PropertyType : typeof(object);
                    if (value != null)
                        value = ((IList)value)[int.Parse(match.Groups[3].Value)];
                }
                if (value != null)
                    type = value.GetType();
            }
            return value;
        }
    }
}
