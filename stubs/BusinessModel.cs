// Stand-in for the platform's CoreFrameWork table base, which is not here: a table class keeps one
// row's columns by name and runs its SQL on the connection of the Transaction it shares.
using Npgsql;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;

namespace SuperMap.RealEstate.CoreFrameWork
{
    public interface IBusinessModel
    {
        Transaction Transaction { get; }
    }

    public abstract class BusinessModel : IBusinessModel, IDisposable
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        protected BusinessModel() { }

        protected BusinessModel(IBusinessModel outer)
        {
            Transaction = outer.Transaction;
        }

        protected BusinessModel(Transaction transaction)
        {
            Transaction = transaction;
        }

        protected BusinessModel(DataRow dataRow)
        {
            Load(dataRow);
        }

        protected BusinessModel(DataRow dataRow, IBusinessModel outer) : this(outer)
        {
            Load(dataRow);
        }

        protected BusinessModel(DataRow dataRow, Transaction transaction) : this(transaction)
        {
            Load(dataRow);
        }

        public Transaction Transaction { get; set; }

        /// <summary>
        /// The table, with its schema, and its key column.
        /// </summary>
        protected abstract string TableName { get; }

        protected abstract string KeyName { get; }

        protected T GetValue<T>(string column)
        {
            object value;
            if (!values.TryGetValue(column, out value) || value == null)
            {
                return default(T);
            }
            return value is T ? (T)value : (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
        }

        protected void SetValue(string column, object value)
        {
            values[column] = value;
        }

        public DataTable FillDataTable(string whereSQLString, Dictionary<string, object> Parameters = null)
        {
            using (var command = Command("SELECT * FROM " + TableName + " " + whereSQLString, Parameters))
            using (var adapter = new NpgsqlDataAdapter(command))
            {
                var table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        public int GetCount(string whereSQLString)
        {
            using (var command = Command("SELECT COUNT(*) FROM " + TableName + " " + whereSQLString))
            {
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        public int ExecuteNonQuery(string sql)
        {
            using (var command = Command(sql))
            {
                return command.ExecuteNonQuery();
            }
        }

        public virtual void Delete(ValueType keyValue)
        {
            using (var command = Command("DELETE FROM " + TableName + " WHERE " + KeyName + " = @key", KeyParameter(keyValue)))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Loads the row whose key is the key column's value; false when there is none.
        /// </summary>
        public bool Select()
        {
            var table = FillDataTable("WHERE " + KeyName + " = @key", KeyParameter(GetValue<object>(KeyName)));
            if (table.Rows.Count == 0)
            {
                return false;
            }
            Load(table.Rows[0]);
            return true;
        }

        /// <summary>
        /// Clears every column value that was set or loaded.
        /// </summary>
        public void ResetProperty()
        {
            values.Clear();
        }

        /// <summary>
        /// Releases nothing: FillCollection disposes its items as it adds them, and their values and
        /// the shared Transaction must stay usable.
        /// </summary>
        public void Dispose() { }

        private void Load(DataRow dataRow)
        {
            foreach (DataColumn column in dataRow.Table.Columns)
            {
                values[column.ColumnName] = dataRow.IsNull(column) ? null : dataRow[column];
            }
        }

        private static Dictionary<string, object> KeyParameter(object keyValue)
        {
            return new Dictionary<string, object> { { "key", keyValue } };
        }

        private NpgsqlCommand Command(string sql, Dictionary<string, object> parameters = null)
        {
            var command = new NpgsqlCommand(sql, Transaction.Connection);
            if (parameters != null)
            {
                foreach (var parameter in parameters)
                {
                    command.Parameters.AddWithValue(parameter.Key, parameter.Value ?? DBNull.Value);
                }
            }
            return command;
        }
    }
}
