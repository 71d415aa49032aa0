// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which is not on NuGet: only the
// exception types the code catches, with the members it reads. The database here is MariaDB: the
// T-SQL stand-in (stubs/TSql) throws SqlCeException for a duplicate key, as the code expects.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// An error reported by SQL Server Compact; Errors holds its details, the first one first.
    /// </summary>
    public sealed class SqlCeException : DbException
    {
        /// <summary>
        /// E_FAIL, the HRESULT (ErrorCode) that SQL Server Compact gives its errors.
        /// </summary>
        private const int E_FAIL = unchecked((int)0x80004005);

        public SqlCeException(string message, params SqlCeError[] errors) : base(message, E_FAIL)
        {
            Errors = new SqlCeErrorCollection(errors);
        }

        public SqlCeErrorCollection Errors { get; private set; }

        /// <summary>
        /// The native error number of the first error, or 0 when there is none.
        /// </summary>
        public int NativeError
        {
            get { return Errors.Count > 0 ? Errors[0].NativeError : 0; }
        }
    }

    public sealed class SqlCeErrorCollection : ReadOnlyCollection<SqlCeError>
    {
        internal SqlCeErrorCollection(IList<SqlCeError> errors) : base(errors)
        {
        }
    }

    /// <summary>
    /// One error; NativeError is SQL Server Compact's own number (25016: a duplicate value).
    /// </summary>
    public sealed class SqlCeError
    {
        public SqlCeError(int nativeError)
        {
            NativeError = nativeError;
        }

        public int NativeError { get; private set; }
    }
}
