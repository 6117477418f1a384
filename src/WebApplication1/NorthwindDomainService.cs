/*
 * Serves customers and orders from a PostgreSQL database through three service operations, each of
 * which hands one fixed SQL statement to the shared Query<T> helper. Query<T> opens a new
 * connection on every call, using the NorthwindConnectionString setting. It binds the customerID
 * parameter, then copies each returned row into a new entity by matching column names to public
 * properties without regard to case. The filled entities come back in a QueryResult, ordered as
 * the SQL orders them.
 */
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using System.Windows.Ria.Services;
using Npgsql;

namespace WebApplication1
{
    /// <summary>
    /// The web application's domain service: answers the queries of NorthwindDomainContext from the
    /// Northwind database named by the NorthwindConnectionString setting.
    /// </summary>
    [ServiceContract]
    public class NorthwindDomainService
    {
        [OperationContract]
        public QueryResult<Customer> GetCustomers()
        {
            return Query<Customer>("SELECT * FROM customers ORDER BY customerid", null);
        }

        [OperationContract]
        public QueryResult<Order> GetOrders()
        {
            return Query<Order>("SELECT * FROM orders ORDER BY orderid", null);
        }

        [OperationContract]
        public QueryResult<Order> GetOrdersByCustomerID(string customerID)
        {
            // A null customerID matches no row, since customerid = NULL is never true.
            return Query<Order>("SELECT * FROM orders WHERE customerid = @customerID ORDER BY orderid", customerID);
        }

        // Fills one entity a row, each column into the property of the same name.
        private static QueryResult<T> Query<T>(string sql, string customerID) where T : new()
        {
            List<T> results = new List<T>();
            using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["NorthwindConnectionString"].ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
            {
                // The parameter is bound on every call, even for the two queries that have no
                // @customerID, and a null customerID is sent as DBNull rather than omitted.
                command.Parameters.AddWithValue("customerID", NpgsqlTypes.NpgsqlDbType.Varchar, (object)customerID ?? System.DBNull.Value);
                connection.Open();
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        T entity = new T();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            object value = reader.GetValue(i);
                            // The lookup ignores case, so a column named customerid fills a
                            // property named CustomerID. A column with no matching property makes
                            // GetProperty return null and SetValue throw. A database NULL is
                            // stored as a C# null.
                            typeof(T).GetProperty(reader.GetName(i), System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                                .SetValue(entity, value is System.DBNull ? null : value, null);
                        }
                        results.Add(entity);
                    }
                }
            }
            return new QueryResult<T> { RootResults = results };
        }
    }
}
