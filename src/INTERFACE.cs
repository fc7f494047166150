/*
 * Maps one interface-table row onto typed properties, each reading and writing a named column
 * through GetValue and SetValue. The Transaction passed to the constructor supplies the connection
 * that Select and the other queries run on. INTERFACE_ID_Encrypt reads the key as ToEncrypt's hex
 * cipher text, and setting it decrypts the text back into INTERFACE_ID.
 */
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.ServiceModel;
using System;

namespace SuperMap.RealEstate.FrameWork.Platform.Business
{
    /// <summary>
    /// Table class of PLATFORM_FRAMEWORK.T_INTERFACE, keyed by INTERFACE_ID.
    /// </summary>
    public class INTERFACE : BusinessModel
    {
        /// <summary>
        /// INTERFACE_TYPE values.
        /// </summary>
        public enum TypeEnum : short
        {
            列表 = 1
        }

        /// <summary>
        /// PARAMS_FORMAT values.
        /// </summary>
        public enum FormatEnum : short
        {
            对象 = 1
        }

        public INTERFACE(Transaction transaction) : base(transaction) { }

        protected override string TableName => "PLATFORM_FRAMEWORK.T_INTERFACE";

        protected override string KeyName => "INTERFACE_ID";

        public string INTERFACE_ID { get => GetValue<string>("INTERFACE_ID"); set => SetValue("INTERFACE_ID", value); }

        /// <summary>
        /// INTERFACE_ID as ToEncrypt writes it.
        /// </summary>
        public string INTERFACE_ID_Encrypt { get => INTERFACE_ID.ToEncrypt(); set => INTERFACE_ID = value.ToDecrypt(); }

        /// <summary>
        /// GetValue returns null when the column is absent or was DBNull, and it converts a stored
        /// value of another numeric type, such as int, to short through Convert.ChangeType.
        /// </summary>
        public short? INTERFACE_TYPE { get => GetValue<short?>("INTERFACE_TYPE"); set => SetValue("INTERFACE_TYPE", value); }

        public string INTERFACE_ROUTE { get => GetValue<string>("INTERFACE_ROUTE"); set => SetValue("INTERFACE_ROUTE", value); }

        public short? PARAMS_FORMAT { get => GetValue<short?>("PARAMS_FORMAT"); set => SetValue("PARAMS_FORMAT", value); }
    }
}
