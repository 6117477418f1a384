/*
 * An xUnit collection fixture that gives the tests a seeded database and a running service. The
 * constructor empties and refills the customers and orders tables over the
 * NorthwindConnectionString connection, then starts WebHost on a free loopback port; Dispose
 * closes that host. One instance serves every class in the "Service" collection, so the data is
 * seeded once for all of them, not per test. Load turns the context's callback-style load into a
 * Task that the tests can await.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows.Ria;
using Npgsql;
using WebApplication1;
using Xunit;

namespace Tests
{
    // The service on a free loopback port over the test database: two customers, twelve orders of
    // the first and one of the second.
    public sealed class Service : IDisposable
    {
        /// <summary>
        /// In seed order, which the client and data tests compare against.
        /// </summary>
        public static readonly string[] CompanyNames = { "Alfreds Futterkiste", "Bon app'" };

        private readonly ServiceHost host;

        public Service()
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["NorthwindConnectionString"].ConnectionString))
            {
                connection.Open();
                // One TRUNCATE statement clears both tables; Execute still binds id and name, as
                // DBNull, which this SQL does not use.
                Execute(connection, "TRUNCATE orders, customers", null, null);
                Execute(connection, "INSERT INTO customers (customerid, companyname) VALUES (@id, @name)", "ALFKI", CompanyNames[0]);
                Execute(connection, "INSERT INTO customers (customerid, companyname) VALUES (@id, @name)", "BONAP", CompanyNames[1]);
                // Orders 1 to 12 go to ALFKI and order 13 to BONAP, each shipped as "Ship i"; the
                // integer id is written into the SQL text, while the customer and ship name go in
                // as parameters.
                for (int i = 1; i <= 13; i++)
                {
                    Execute(connection, "INSERT INTO orders (orderid, customerid, shipname) VALUES (" + i + ", @id, @name)", i <= 12 ? "ALFKI" : "BONAP", "Ship " + i);
                }
            }
            this.Site = FreeAddress();
            // The host is started before the constructor returns, so it is already listening when
            // the first test runs.
            this.host = WebHost.Program.Start(this.Site);
        }

        public Uri Site { get; private set; }

        public Uri ServiceUri
        {
            // The same relative path that WebHost.Program.Start registers, resolved against Site.
            get { return new Uri(this.Site, "WebApplication1-NorthwindDomainService.svc"); }
        }

        // A loopback address that nothing listens at.
        public static Uri FreeAddress()
        {
            // Port 0 lets the OS pick a free port; stopping the listener releases it, so the
            // returned address has no listener behind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return new Uri("http://127.0.0.1:" + port + "/");
        }

        /// <summary>
        /// An error from the callback faults the task, so awaiting it rethrows that error;
        /// otherwise the task yields the loaded entities.
        /// </summary>
        public static Task<IList<Entity>> Load(DomainContext context, EntityQuery query)
        {
            TaskCompletionSource<IList<Entity>> loaded = new TaskCompletionSource<IList<Entity>>();
            context.Load(query, (entities, error) =>
            {
                if (error != null)
                {
                    loaded.SetException(error);
                }
                else
                {
                    loaded.SetResult(entities);
                }
            });
            return loaded.Task;
        }

        public void Dispose()
        {
            // xUnit calls this once, after the last test of the collection.
            this.host.Close();
        }

        private static void Execute(NpgsqlConnection connection, string sql, string id, string name)
        {
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
            {
                // Null arguments are sent as DBNull.Value, which ADO.NET treats as SQL NULL.
                command.Parameters.AddWithValue("id", (object)id ?? DBNull.Value);
                command.Parameters.AddWithValue("name", (object)name ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// Binds the "Service" name to the fixture, so that xUnit builds one Service for every class
    /// marked [Collection("Service")].
    /// </summary>
    [CollectionDefinition("Service")]
    public sealed class ServiceCollection : ICollectionFixture<Service>
    {
    }
}
