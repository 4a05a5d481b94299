/*
 * Wraps an Order in a dynamic ExpressionDynVar, then reads a nested member through it, writes a
 * member back, and prints the message thrown for an unknown member.
 */
using System;
using DynamicExpresso.ExpressionVar;

namespace Lanmeria.Example
{
    public class Customer
    {
        public string Name { get; set; }
    }

    public class Order
    {
        public Customer Customer { get; set; }
        public decimal Total { get; set; }
    }

    public class Program
    {
        public static void Main()
        {
            var target = new Order { Customer = new Customer { Name = "Zhang San" }, Total = 99.5m };
            dynamic order = new ExpressionDynVar("order", target);

            // Each member hop yields another wrapper, so the result carries the dotted path
            // "order.Customer.Name" with its value.
            ExpressionDynVar name = order.Customer.Name;
            Console.WriteLine(name.FullVarName + " = " + name.VarVal);

            order.Total = 120m;
            Console.WriteLine("order.Total is now " + target.Total);

            try
            {
                _ = order.Customer.Phone;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
