// Stand-in for the POS front: a closed order and its cash register, as read from an order file.
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Orders;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Front
{
    public sealed class Order : IOrder
    {
        public int Number { get; set; }
        public List<IPayment> Payments { get; } = new List<IPayment>();
        public List<ITable> Tables { get; } = new List<ITable>();
        public INamed Cashier { get; set; }
        public DateTime? CloseTime { get; set; }
        public List<IOrderRootItem> Items { get; } = new List<IOrderRootItem>();
        IReadOnlyList<IPayment> IOrder.Payments => Payments;
        IReadOnlyList<ITable> IOrder.Tables => Tables;
        IReadOnlyList<IOrderRootItem> IOrder.Items => Items;
    }

    /// <summary>
    /// A name; as a payment, a table or a cash register it is that payment's type, that table's
    /// section or that register.
    /// </summary>
    public sealed class Named : INamed, IPayment, ITable, ICashRegisterInfo
    {
        public string Name { get; set; }
        public INamed Type => this;
        public INamed RestaurantSection => this;
        public string FriendlyName => Name;
    }

    public sealed class MenuItem : IMenuItem
    {
        public string Name { get; set; }
        public string FullName { get; set; }
        public string MeasuringUnitName { get; set; }
    }

    public class Component : IOrderCompoundItemComponent
    {
        public decimal Price { get; set; }
        public decimal ResultSum { get; set; }
        public decimal? TaxPercent { get; set; }
        public IMenuItem Product { get; set; }
    }

    public sealed class ProductItem : Component, IOrderProductItem
    {
        public decimal Amount { get; set; }
    }

    public sealed class ServiceItem : Component, IOrderServiceItem
    {
        public IMenuItem Service => Product;
    }

    public sealed class CompoundItem : IOrderCompoundItem
    {
        public decimal Amount { get; set; }
        public IOrderCompoundItemComponent PrimaryComponent { get; set; }
        public IOrderCompoundItemComponent SecondaryComponent { get; set; }
    }

    /// <summary>
    /// One record a line, fields split by ';' (see the README).
    /// </summary>
    public static class OrderFile
    {
        public static Order Read(string path, out ICashRegisterInfo cashRegister)
        {
            var order = new Order();
            cashRegister = null;
            foreach (var fields in File.ReadAllLines(path).Select(x => x.Split(';')))
            {
                switch (fields[0])
                {
                    case "order":
                        order.Number = int.Parse(fields[1]);
                        order.CloseTime = DateTime.Parse(fields[2], CultureInfo.InvariantCulture);
                        order.Cashier = new Named { Name = fields[3] };
                        order.Tables.Add(new Named { Name = fields[4] });
                        cashRegister = new Named { Name = fields[5] };
                        order.Payments.AddRange(fields.Skip(6).Select(x => new Named { Name = x }));
                        break;
                    case "product":
                        var product = ReadComponent<ProductItem>(fields, 2);
                        product.Amount = ReadDecimal(fields[1]);
                        order.Items.Add(product);
                        break;
                    case "set":
                        order.Items.Add(new CompoundItem
                        {
                            Amount = ReadDecimal(fields[1]),
                            PrimaryComponent = ReadComponent<Component>(fields, 2),
                            SecondaryComponent = fields.Length > 8 ? ReadComponent<Component>(fields, 8) : null
                        });
                        break;
                    case "service":
                        order.Items.Add(ReadComponent<ServiceItem>(fields, 1));
                        break;
                }
            }
            return order;
        }

        /// <summary>
        /// Six fields from start: name, full name, unit, price, result sum, tax percent (blank for none).
        /// </summary>
        private static T ReadComponent<T>(string[] fields, int start) where T : Component, new()
        {
            return new T
            {
                Product = new MenuItem { Name = fields[start], FullName = fields[start + 1], MeasuringUnitName = fields[start + 2] },
                Price = ReadDecimal(fields[start + 3]),
                ResultSum = ReadDecimal(fields[start + 4]),
                TaxPercent = fields[start + 5] == "" ? (decimal?)null : ReadDecimal(fields[start + 5])
            };
        }

        private static decimal ReadDecimal(string text) => decimal.Parse(text, CultureInfo.InvariantCulture);
    }
}
