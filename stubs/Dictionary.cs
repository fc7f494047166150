// Stand-in for the platform's field dictionary, which is not here: it reads the explain and enum
// rows of PLATFORM_FRAMEWORK.T_FIELDEXPLAIN and T_FIELDENUM.
using Npgsql;
using SuperMap.RealEstate.ServiceModel;
using System;

namespace SuperMap.RealEstate.CoreFrameWork.Dictionary.Business
{
    public static class DictionaryHelper
    {
        /// <summary>
        /// The explain row of a field, or null when the dictionary has none.
        /// </summary>
        public static FieldExplainModel GetFieldExplain(string fieldName, Transaction transaction)
        {
            using (var command = new NpgsqlCommand("SELECT FIELDEXPLAIN_ID FROM PLATFORM_FRAMEWORK.T_FIELDEXPLAIN WHERE FIELD_NAME = @name", transaction.Connection))
            {
                command.Parameters.AddWithValue("name", fieldName);
                var id = command.ExecuteScalar();
                return id == null ? null : new FieldExplainModel { FieldExplain_ID = Convert.ToInt32(id) };
            }
        }
    }

    public class FieldExplainModel
    {
        public int FieldExplain_ID { get; set; }
    }

    /// <summary>
    /// Table class of the enum rows, keyed by FIELDENUM_ID.
    /// </summary>
    public class FieldEnum : BusinessModel
    {
        public FieldEnum(Transaction transaction) : base(transaction) { }

        protected override string TableName => "PLATFORM_FRAMEWORK.T_FIELDENUM";

        protected override string KeyName => "FIELDENUM_ID";
    }
}
