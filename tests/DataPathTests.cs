/*
 * Tests of the client data path against the seeded service, and of entity rules without any
 * service. DataPathTests load through a fresh NorthwindDomainContext per test and check how
 * repeated loads merge into the entity sets and link orders to customers. EntityTests need no
 * fixture and check length validation, change notification and the Order–Customer association.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using WebApplication1;
using Xunit;

namespace Tests
{
    [Collection("Service")]
    public class DataPathTests
    {
        private readonly Service service;

        public DataPathTests(Service service)
        {
            this.service = service;
        }

        [Fact]
        public async Task Queries_fill_the_sets_with_one_instance_a_key_and_join_the_loaded_entities()
        {
            // A new context per test, so its sets start empty whatever other tests loaded.
            NorthwindDomainContext context = new NorthwindDomainContext(this.service.ServiceUri);
            await Service.Load(context, context.GetCustomersQuery());
            // The comparison is ordered, so the customers must come back in seed order.
            Assert.Equal(Service.CompanyNames, context.Customers.Select(c => c.CompanyName));

            await Service.Load(context, context.GetOrdersByCustomerIDQuery("ALFKI"));
            Assert.Equal(12, context.Orders.Count());
            Assert.All(context.Orders, o => Assert.Equal("ALFKI", o.CustomerID));
            Order first = context.Orders.First();

            // Loading all 13 orders and then the customers again leaves 13 orders and 2 customers,
            // not 25 and 4: entities that share a key merge into the instance already held, as the
            // Same check on the first order shows.
            await Service.Load(context, context.GetOrdersQuery());
            await Service.Load(context, context.GetCustomersQuery());
            Assert.Equal(13, context.Orders.Count());
            Assert.Same(first, context.Orders.Single(o => o.OrderID == first.OrderID));
            Assert.Equal(2, context.Customers.Count());

            Customer alfki = context.Customers.First();
            // The first twelve orders in the set are the ALFKI ones from the earlier load, and the
            // association must resolve to the same customer instance in both directions.
            Assert.Equal(context.Orders.Take(12), alfki.Orders);
            Assert.Same(alfki, first.Customer);
        }

        [Fact]
        public async Task A_null_customer_has_no_orders()
        {
            NorthwindDomainContext context = new NorthwindDomainContext(this.service.ServiceUri);
            // A null key must give an empty result rather than an error, since Load would fault
            // the task on an error.
            Assert.Empty(await Service.Load(context, context.GetOrdersByCustomerIDQuery(null)));
        }
    }

    public class EntityTests
    {
        [Fact]
        public void A_value_over_its_length_throws_and_leaves_the_field()
        {
            Customer customer = new Customer { CompanyName = "Alfreds" };
            // 41 characters is over CompanyName's limit; the old value must survive, so the check
            // has to come before the field is written.
            Assert.Throws<ValidationException>(() => customer.CompanyName = new string('x', 41));
            Assert.Equal("Alfreds", customer.CompanyName);
        }

        [Fact]
        public void Only_a_new_value_raises_PropertyChanged()
        {
            Customer customer = new Customer { City = "Berlin" };
            int raised = 0;
            customer.PropertyChanged += (sender, e) => raised++;
            // Setting the value the property already holds must raise nothing; only the change to
            // "Paris" counts.
            customer.City = "Berlin";
            Assert.Equal(0, raised);
            customer.City = "Paris";
            Assert.Equal(1, raised);
        }

        [Fact]
        public void Setting_the_customer_of_an_order_keeps_the_key_and_the_orders_in_step()
        {
            Customer customer = new Customer { CustomerID = "ALFKI" };
            Order order = new Order();
            // Assigning Customer copies its key into CustomerID and adds the order to
            // customer.Orders; assigning null clears both.
            order.Customer = customer;
            Assert.Equal("ALFKI", order.CustomerID);
            Assert.Equal(new[] { order }, customer.Orders);

            order.Customer = null;
            Assert.Null(order.CustomerID);
            Assert.Empty(customer.Orders);
        }
    }
}
