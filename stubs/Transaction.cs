// Stand-in for the platform's ServiceModel.Transaction, which is not here: it holds one open
// PostgreSQL connection that the table classes run their commands on.
using Npgsql;
using System;

namespace SuperMap.RealEstate.ServiceModel
{
    public class Transaction : IDisposable
    {
        /// <summary>
        /// Opens the database that the CHART_DB environment variable names, else the local one that .ci/run makes.
        /// </summary>
        public Transaction() : this(Environment.GetEnvironmentVariable("CHART_DB")
            ?? "Host=127.0.0.1;Database=chart;Username=postgres;Password=postgres") { }

        public Transaction(string connectionString)
        {
            Connection = new NpgsqlConnection(connectionString);
            Connection.Open();
        }

        public NpgsqlConnection Connection { get; }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}
