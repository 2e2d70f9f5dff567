// Stand-in for the machine-vision SDK's records (see README): a tree of keyed, typed contents.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Cognex.VisionPro
{
    [Flags]
    public enum CogRecordUsageConstants
    {
        Configuration = 1,
        Input = 2,
        Result = 4,
        Diagnostic = 8,
    }

    public interface ICogRecord
    {
        string RecordKey { get; }
        object Content { get; }
        CogRecords SubRecords { get; }
    }

    public class CogRecord : ICogRecord
    {
        private readonly CogRecords subRecords = new CogRecords();

        /// <summary>
        /// Only the key and content are kept in this stub; the content type, usage, interactive
        /// flag and annotation are dropped, whereas VisionPro's CogRecord exposes them as
        /// properties.
        /// </summary>
        public CogRecord(string key, Type contentType, CogRecordUsageConstants usage, bool isInteractive,
            object content, string annotation)
        {
            RecordKey = key;
            Content = content;
        }

        public string RecordKey { get; private set; }
        public object Content { get; private set; }
        public CogRecords SubRecords { get { return subRecords; } }
    }

    /// <summary>Sub-records in the order they were added, looked up by key.</summary>
    public class CogRecords : IEnumerable<ICogRecord>
    {
        private readonly List<ICogRecord> records = new List<ICogRecord>();

        public int Count { get { return records.Count; } }

        public ICogRecord this[string key]
        {
            get
            {
                ICogRecord record = records.Find(r => r.RecordKey == key);
                if (record == null)
                    throw new KeyNotFoundException(key);
                return record;
            }
        }

        public bool ContainsKey(string key)
        {
            return records.Exists(r => r.RecordKey == key);
        }

        public void Add(ICogRecord record)
        {
            records.Add(record);
        }

        public IEnumerator<ICogRecord> GetEnumerator()
        {
            return records.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
