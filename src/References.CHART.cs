/*
 * Maps one chart-table row onto typed properties read and written by column name. The constructors
 * decide where the row and the connection come from: a DataRow loads every column at once, while a
 * Transaction or an outer model supplies the connection. The parameterless and DataRow-only
 * constructors leave Transaction unset, so it must be assigned before Select, FillDataTable,
 * GetCount or Delete.
 */
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.ServiceModel;
using System.Data;

namespace SuperMap.RealEstate.FrameWork.Platform.Business.References
{
    /// <summary>
    /// Table class of PLATFORM_FRAMEWORK.T_CHART, keyed by CHART_ID.
    /// </summary>
    public class CHART : BusinessModel
    {
        public CHART() { }

        /// <summary>
        /// Copies the outer model's Transaction at construction; a later change to the outer
        /// model's Transaction does not reach this one.
        /// </summary>
        public CHART(IBusinessModel outer) : base(outer) { }

        public CHART(Transaction transaction) : base(transaction) { }

        public CHART(DataRow dataRow) : base(dataRow) { }

        public CHART(DataRow dataRow, IBusinessModel outer) : base(dataRow, outer) { }

        public CHART(DataRow dataRow, Transaction transaction) : base(dataRow, transaction) { }

        protected override string TableName => "PLATFORM_FRAMEWORK.T_CHART";

        protected override string KeyName => "CHART_ID";

        public int? CHART_ID { get => GetValue<int?>("CHART_ID"); set => SetValue("CHART_ID", value); }

        public int? CHART_PID { get => GetValue<int?>("CHART_PID"); set => SetValue("CHART_PID", value); }

        public string CHART_NAME { get => GetValue<string>("CHART_NAME"); set => SetValue("CHART_NAME", value); }

        public int? CHART_INDEX { get => GetValue<int?>("CHART_INDEX"); set => SetValue("CHART_INDEX", value); }

        public int? CHART_TYPE { get => GetValue<int?>("CHART_TYPE"); set => SetValue("CHART_TYPE", value); }

        public short? CHART_STATE { get => GetValue<short?>("CHART_STATE"); set => SetValue("CHART_STATE", value); }
    }
}
