using Npgsql;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// CHART's jobs against the database of the CHART_DB setting; each test starts from empty tables.
    /// </summary>
    public sealed class ChartTests : IDisposable
    {
        private readonly Transaction transaction = new Transaction();

        public ChartTests()
        {
            Sql("DELETE FROM PLATFORM_FRAMEWORK.T_CHART; DELETE FROM PLATFORM_FRAMEWORK.T_CHARTCONFIG; DELETE FROM PLATFORM_FRAMEWORK.T_INTERFACE");
        }

        public void Dispose()
        {
            transaction.Dispose();
        }

        private void Sql(string sql, params object[] values)
        {
            using (var command = new NpgsqlCommand(sql, transaction.Connection))
            {
                for (var i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("p" + i, values[i]);
                }
                command.ExecuteNonQuery();
            }
        }

        private void Chart(int id, int pid, string name, int index = 0, int type = 1008, short state = 1)
        {
            Sql("INSERT INTO PLATFORM_FRAMEWORK.T_CHART VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", id, pid, name, index, type, state);
        }

        [Fact]
        public void GetSubChartGivesDescendantsDepthFirst()
        {
            Chart(1, -1, "root");
            Chart(5, 1, "a");
            Chart(6, 1, "b");
            Chart(7, 5, "a1");
            Chart(8, -1, "other");
            var ids = "";
            new CHART(transaction).GetSubChart(ref ids, "1");
            Assert.Equal("5,7,6", ids);
        }
    }
}
