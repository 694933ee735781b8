// Stand-in for CSLA .NET's Csla.Data.SafeDataReader: reads columns by name, DBNull -> "" / 0.
using System;
using System.Data;

namespace Csla.Data
{
    /// <summary>空值安全的数据读取器.</summary>
    public class SafeDataReader
    {
        readonly IDataReader _reader;

        public SafeDataReader(IDataReader reader)
        {
            _reader = reader;
        }

        public string GetString(string name)
        {
            // Converts any column type here and below; CSLA's reader calls typed getters, which
            // fail on other types.
            object v = _reader[name];
            return v == null || v == DBNull.Value ? string.Empty : Convert.ToString(v);
        }

        public decimal GetDecimal(string name)
        {
            object v = _reader[name];
            return v == null || v == DBNull.Value ? 0m : Convert.ToDecimal(v);
        }

        public int GetInt32(string name)
        {
            object v = _reader[name];
            return v == null || v == DBNull.Value ? 0 : Convert.ToInt32(v);
        }
    }
}

namespace Csla.Serialization
{
    // 调用方只 using 此命名空间，未用其中成员；放一个内部类型，使命名空间出现在程序集里.
    internal static class NamespaceMarker
    {
    }
}
