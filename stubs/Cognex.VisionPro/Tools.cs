// Stand-in for the machine-vision SDK's tool base, change events, user data, saving and licence query
// (see README). Written from what src/ calls; the licence query stands for a licence server that refuses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Cognex.VisionPro
{
    /// <summary>
    /// Only Accept and Error exist in this stub, unlike VisionPro's CogToolResultConstants, which
    /// also has Warning and Reject, so nothing built on this stub can report those two outcomes.
    /// </summary>
    public enum CogToolResultConstants
    {
        Accept,
        Error,
    }

    public class CogChangedEventArgs : EventArgs
    {
        public CogChangedEventArgs(long stateFlags)
        {
            StateFlags = stateFlags;
        }

        public long StateFlags { get; private set; }
    }

    public delegate void CogChangedEventHandler(object sender, CogChangedEventArgs e);

    [Flags]
    public enum CogSerializationOptionsConstants
    {
        Minimum = 0,
        InputImages = 1,
        OutputImages = 2,
        All = InputImages | OutputImages,
    }

    /// <summary>Saves the field it marks only when its option is among the options being saved.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class CogSerializationOptionsAttribute : Attribute
    {
        public CogSerializationOptionsAttribute(CogSerializationOptionsConstants options)
        {
            Options = options;
        }

        public CogSerializationOptionsConstants Options { get; private set; }
    }

    [Serializable]
    public class CogObjectBase
    {
    }

    public interface ICogTool
    {
    }

    /// <summary>Keyed values of a tool; raises Changed when an entry is set.</summary>
    [Serializable]
    public class CogDictionary
    {
        private Hashtable entries = new Hashtable();

        [field: NonSerialized]
        public event CogChangedEventHandler Changed;

        public object this[string key]
        {
            get { return entries[key]; }
            set
            {
                entries[key] = value;
                OnChanged();
            }
        }

        internal CogDictionary Copy()
        {
            CogDictionary copy = new CogDictionary();
            copy.entries = (Hashtable)entries.Clone();
            return copy;
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, new CogChangedEventArgs(0));
        }
    }

    /// <summary>
    /// The base of every tool: runs, keeps the outcome, builds records and saves the instance fields of
    /// every class from the tool's type down to this one.
    /// </summary>
    [Serializable]
    public abstract class CogToolBase : ICogTool, ICloneable, ISerializable, IDisposable
    {
        private string name;
        private int currentRecordEnable;
        private int lastRunRecordEnable;
        private CogDictionary userData = new CogDictionary();
        [NonSerialized]
        private CogToolResultConstants runResult;
        [NonSerialized]
        private string runMessage;
        [NonSerialized]
        private Exception runException;

        public event CogChangedEventHandler Changed;

        protected CogToolBase()
        {
            name = GetType().Name;
        }

        protected CogToolBase(CogToolBase other)
        {
            name = other.name;
            currentRecordEnable = other.currentRecordEnable;
            lastRunRecordEnable = other.lastRunRecordEnable;
            userData = other.userData.Copy();
        }

        protected CogToolBase(SerializationInfo info, StreamingContext context)
        {
            MemoryStream block = new MemoryStream((byte[])info.GetValue("Fields", typeof(byte[])));
            object[] saved = (object[])NewBlockFormatter(context).Deserialize(block);
            string[] names = (string[])saved[0];
            object[] values = (object[])saved[1];
            foreach (FieldInfo field in InstanceFields())
            {
                int index = Array.IndexOf(names, Key(field));
                if (index >= 0)
                    field.SetValue(this, values[index]);
            }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public CogDictionary UserData
        {
            get { return userData; }
        }

        public CogToolResultConstants RunResult
        {
            get { return runResult; }
        }

        public string RunMessage
        {
            get { return runMessage; }
        }

        public Exception RunException
        {
            get { return runException; }
        }

        protected int CurrentRecordEnable_
        {
            get { return currentRecordEnable; }
            set { currentRecordEnable = value; }
        }

        protected int LastRunRecordEnable_
        {
            get { return lastRunRecordEnable; }
            set { lastRunRecordEnable = value; }
        }

        public void Run()
        {
            string message = null;
            try
            {
                runException = null;
                runResult = InternalRun(ref message);
            }
            catch (Exception ex)
            {
                runResult = CogToolResultConstants.Error;
                runException = ex;
                message = ex.Message;
            }
            runMessage = message;
        }

        protected abstract CogToolResultConstants InternalRun(ref string message);

        public ICogRecord CreateCurrentRecord()
        {
            ICogRecord record = new CogRecord(Name, GetType(), CogRecordUsageConstants.Input, false, this, Name);
            InternalCreateCurrentRecord(record, CurrentRecordEnable_);
            return record;
        }

        public ICogRecord CreateLastRunRecord()
        {
            ICogRecord record = new CogRecord(Name, GetType(), CogRecordUsageConstants.Result, false, this, Name);
            InternalCreateLastRunRecord(record, LastRunRecordEnable_, 0);
            return record;
        }

        protected virtual void InternalCreateCurrentRecord(ICogRecord newRecord, int currentRecordEnable)
        {
        }

        protected virtual void InternalCreateLastRunRecord(ICogRecord newRecord, int lastRunRecordEnable,
            int lastRunRecordDiagEnable)
        {
        }

        protected void OnChanged(long stateFlags)
        {
            OnChanged(new CogChangedEventArgs(stateFlags));
        }

        protected virtual void OnChanged(CogChangedEventArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        }

        /// <summary>A copy made by the copy constructor of the tool's own type.</summary>
        protected virtual object Clone()
        {
            return Activator.CreateInstance(GetType(), this);
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Writes the fields into a self-contained block, so that the serialization constructor of a tool
        /// nested in other objects finds them whole, whatever order the outer formatter completes objects in.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            CogSerializationOptionsConstants options = context.Context is CogSerializationOptionsConstants
                ? (CogSerializationOptionsConstants)context.Context
                : CogSerializationOptionsConstants.All;
            ArrayList names = new ArrayList();
            ArrayList values = new ArrayList();
            foreach (FieldInfo field in InstanceFields())
            {
                CogSerializationOptionsAttribute saveWhen = (CogSerializationOptionsAttribute)
                    Attribute.GetCustomAttribute(field, typeof(CogSerializationOptionsAttribute));
                object value = field.GetValue(this);
                if (field.IsNotSerialized || typeof(Delegate).IsAssignableFrom(field.FieldType)
                    || (saveWhen != null && (saveWhen.Options & options) == 0)
                    || (value != null && !value.GetType().IsSerializable))
                    continue;
                names.Add(Key(field));
                values.Add(value);
            }
            MemoryStream block = new MemoryStream();
            NewBlockFormatter(context).Serialize(block, new object[] { names.ToArray(typeof(string)), values.ToArray() });
            info.AddValue("Fields", block.ToArray());
        }

        private static IFormatter NewBlockFormatter(StreamingContext context)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Context = context;
            return formatter;
        }

        private IEnumerable<FieldInfo> InstanceFields()
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                | BindingFlags.DeclaredOnly;
            for (Type type = GetType(); type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(flags))
                    yield return field;
            }
        }

        private static string Key(FieldInfo field)
        {
            return field.DeclaringType.Name + "_" + field.Name;
        }
    }

    /// <summary>Saves and loads objects with the formatter it is given, the options in its context.</summary>
    public static class CogSerializer
    {
        public static object LoadObjectFromFile(string path, Type formatterType, CogSerializationOptionsConstants options)
        {
            using (FileStream stream = File.OpenRead(path))
                return NewFormatter(formatterType, options).Deserialize(stream);
        }

        public static void SaveObjectToFile(object obj, string path, Type formatterType,
            CogSerializationOptionsConstants options)
        {
            using (FileStream stream = File.Create(path))
                NewFormatter(formatterType, options).Serialize(stream, obj);
        }

        private static IFormatter NewFormatter(Type formatterType, CogSerializationOptionsConstants options)
        {
            IFormatter formatter = (IFormatter)Activator.CreateInstance(formatterType);
            formatter.Context = new StreamingContext(StreamingContextStates.File, options);
            return formatter;
        }
    }

    public class CogStringCollection : IEnumerable
    {
        private readonly ArrayList strings = new ArrayList();

#pragma warning disable 67 // no licence server here to report a change
        public event CogChangedEventHandler Changed;
#pragma warning restore 67

        public int Count
        {
            get { return strings.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return strings.GetEnumerator();
        }
    }

    public static class CogMisc
    {
        /// <summary>Stands for the licence server, which refuses: no feature is licensed.</summary>
        public static CogStringCollection GetLicensedFeatures(bool refresh)
        {
            return new CogStringCollection();
        }
    }
}
