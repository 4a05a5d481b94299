/*
 * Checks ExpressionDynVar through dynamic access: chained reads give wrappers with dotted paths
 * and values, writes reach properties and public fields, an assigned wrapper is stored unwrapped,
 * and unknown members are skipped on write but throw on read.
 */
using System;
using DynamicExpresso.ExpressionVar;
using Xunit;

namespace Lanmeria.Tests
{
    public class ExpressionDynVarTests
    {
        public class Customer
        {
            public string Name { get; set; }
            /// <summary>
            /// Age is a public field rather than a property, so the reads cover both member kinds.
            /// </summary>
            public int Age;
        }

        public class Order
        {
            public Customer Customer { get; set; }
            public string Note;
        }

        [Fact]
        public void ChainedReadGivesWrapperWithDottedPath()
        {
            dynamic order = new ExpressionDynVar("order", new Order { Customer = new Customer { Name = "Li", Age = 30 } });
            ExpressionDynVar name = order.Customer.Name;
            ExpressionDynVar age = order.Customer.Age;
            Assert.Equal("order.Customer.Name", name.FullVarName);
            Assert.Equal("Li", name.VarVal);
            Assert.Equal(30, age.VarVal);
        }

        [Fact]
        public void WriteSetsPropertyAndFieldAndUnwrapsWrapper()
        {
            var target = new Order();
            var customer = new Customer();
            dynamic order = new ExpressionDynVar("order", target);
            order.Customer = new ExpressionDynVar("customer", customer);
            order.Note = "urgent";
            // Order has no Missing member; the test only requires this assignment not to throw.
            order.Missing = "ignored";
            Assert.Same(customer, target.Customer);
            Assert.Equal("urgent", target.Note);
        }

        [Fact]
        public void ReadOfMissingMemberThrowsNamingPath()
        {
            dynamic order = new ExpressionDynVar("order", new Order { Customer = new Customer() });
            // Assert.Throws matches the exact type Exception, not a subclass.
            var error = Assert.Throws<Exception>(() => { _ = order.Customer.Phone; });
            Assert.Contains("order.Customer", error.Message);
            Assert.Contains("Phone", error.Message);
        }
    }
}
