// Stand-in for SQL Server (the real server can't be had here): the reader of the TSql provider,
// which hands on MySqlConnector's rows with values typed as SQL Server gives them.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace TSql
{
    /// <summary>
    /// MySqlConnector's reader, except that a 64-bit integer with no base table (COUNT(*) and other
    /// expressions, which SQL Server types as int) comes back as Int32 when it fits.
    /// </summary>
    public sealed class TSqlDataReader : DbDataReader
    {
        private readonly MySqlDataReader inner;
        private bool[] narrow;

        internal TSqlDataReader(MySqlDataReader inner)
        {
            this.inner = inner;
            Columns();
        }

        private void Columns()
        {
            narrow = new bool[inner.FieldCount];
            DataTable schema = null;
            for (int i = 0; i < narrow.Length; i++)
            {
                Type type = inner.GetFieldType(i);
                if (type != typeof(long) && type != typeof(ulong)) continue;
                if (schema == null) schema = inner.GetSchemaTable();
                // Any 64-bit integer column with no base table is reported and read as int here,
                // so a value such as CAST(x AS BIGINT) comes back as Int32 when it fits, unlike
                // SQL Server, whose reader gives Int64 for a bigint expression.
                narrow[i] = string.IsNullOrEmpty(schema.Rows[i]["BaseTableName"] as string);
            }
        }

        public override object GetValue(int ordinal)
        {
            object value = inner.GetValue(ordinal);
            if (!narrow[ordinal]) return value;
            if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue) return (int)(long)value;
            if (value is ulong && (ulong)value <= int.MaxValue) return (int)(ulong)value;
            return value;
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++) values[i] = GetValue(i);
            return count;
        }

        public override Type GetFieldType(int ordinal)
        {
            return narrow[ordinal] ? typeof(int) : inner.GetFieldType(ordinal);
        }

        public override DataTable GetSchemaTable()
        {
            DataTable schema = inner.GetSchemaTable();
            if (schema != null)
                for (int i = 0; i < narrow.Length; i++)
                    if (narrow[i]) schema.Rows[i]["DataType"] = typeof(int);
            return schema;
        }

        public override bool NextResult()
        {
            bool more = inner.NextResult();
            Columns();
            return more;
        }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override int Depth { get { return inner.Depth; } }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }

        public override bool Read() { return inner.Read(); }
        public override void Close() { inner.Close(); }
        public override string GetName(int ordinal) { return inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
        public override bool GetBoolean(int ordinal) { return inner.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return inner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long offset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, offset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long offset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, offset, buffer, bufferOffset, length); }
        public override DateTime GetDateTime(int ordinal) { return inner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return inner.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return inner.GetDouble(ordinal); }
        public override float GetFloat(int ordinal) { return inner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return inner.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return inner.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return inner.GetInt64(ordinal); }
        public override string GetString(int ordinal) { return inner.GetString(ordinal); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
