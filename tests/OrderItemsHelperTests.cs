/*
 * Checks how OrderItemsHelper turns a closed order into invoice rows. It covers rows for products,
 * set components and services, the fallback unit "u", the rejection of unknown item kinds, and the
 * discount and VAT figures. Rows wraps the given items in a fixed order and renders each row as
 * name, amount, unit and sum, so each test states only its items.
 */
using Front;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.ObneRix.Extensions;
using Resto.Front.Api.ObneRix.Helpers;
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    public class OrderItemsHelperTests
    {
        private static string[] Rows(params IOrderRootItem[] items)
        {
            var order = new Order { Number = 7, Cashier = new Named { Name = "Anna" }, CloseTime = DateTime.Now };
            order.Tables.Add(new Named { Name = "Hall" });
            order.Items.AddRange(items);
            return OrderItemsHelper.GetOrderItems(order, new Named { Name = "Register" })
                .Select(x => $"{x.DishName} {x.DishAmountInt} {x.DishMeasureUnit} {x.DishSumInt}").ToArray();
        }

        [Fact]
        public void ClosedOrderGivesARowPerProductComponentAndService()
        {
            // Reads order.txt from the test's working directory; the expected rows show the
            // payment types joined with ", ".
            var order = OrderFile.Read("order.txt", out var cashRegister);
            var rows = OrderItemsHelper.GetOrderItems(order, cashRegister)
                .Select(x => $"{x.OrderNum} {x.CashRegisterName} {x.PayTypes}: {x.DishName} {x.DishAmountInt} {x.DishMeasureUnit} {x.DishSumInt}");
            Assert.Equal(new[]
            {
                "42 Register 1 Cash, Card: Pilsner Urquell 0.5 l 2 L 60",
                "42 Register 1 Cash, Card: Lunch soup 1 u 80",
                "42 Register 1 Cash, Card: Lunch main course 1 kg 150",
                "42 Register 1 Cash, Card: Delivery 1 h 50",
                "42 Register 1 Cash, Card: Napkins 3 u 5"
            }, rows);
        }

        [Fact]
        public void SetMealWithoutSecondaryComponentGivesOneRow()
        {
            // With no secondary component a set gives a single row, using the set's amount 2 and
            // the primary component's price 80.
            Assert.Equal(new[] { "Soup 2 u 80" }, Rows(new CompoundItem { Amount = 2, PrimaryComponent = new Component { Product = new MenuItem { Name = "Soup", MeasuringUnitName = "u" }, Price = 80 } }));
        }

        [Fact]
        public void ServiceHasAmountOneAndItsPriceAsSum()
        {
            // The row's sum is the price 50, not the result sum 40, and the amount is 1.
            Assert.Equal(new[] { "Delivery 1 h 50" }, Rows(new ServiceItem { Product = new MenuItem { Name = "Delivery", MeasuringUnitName = "h" }, Price = 50, ResultSum = 40 }));
        }

        private sealed class OtherItem : IOrderRootItem
        {
        }

        [Fact]
        public void OtherItemKindIsNotSupported()
        {
            // The message names the runtime type of the unhandled item.
            var ex = Assert.Throws<NotSupportedException>(() => Rows(new OtherItem()));
            Assert.Equal("OtherItem is not supported", ex.Message);
        }

        [Fact]
        public void UnknownOrBlankUnitBecomesU()
        {
            // "kg" passes unchanged, while "pack", a blank and null all become "u".
            Assert.Equal("kg", "kg".ValidateUnitOrDefault());
            Assert.Equal("u", "pack".ValidateUnitOrDefault());
            Assert.Equal("u", " ".ValidateUnitOrDefault());
            Assert.Equal("u", ((string)null).ValidateUnitOrDefault());
        }

        [Fact]
        public void VatAndDiscountFigures()
        {
            var order = new Order { Cashier = new Named(), CloseTime = DateTime.Now };
            order.Tables.Add(new Named());
            // Gross 2 × 100 = 200 and paid 150 give discount 50 and fraction 0.25. VAT at 0.18
            // inside 150 is 22.8814, leaving 127.1186 in both net sums.
            order.Items.Add(new ProductItem { Amount = 2, Product = new MenuItem(), Price = 100, ResultSum = 150, TaxPercent = 18 });
            // With no tax percent the VAT fraction comes out 0.01, so the VAT is 150 × 0.01 / 1.01
            // ≈ 1.4851 and the net sum is 148.5149.
            order.Items.Add(new ProductItem { Amount = 1, Product = new MenuItem(), Price = 200, ResultSum = 150 });
            // A zero result sum gives a discount of the full 200, a fraction of 1, and zero VAT
            // and net sums.
            order.Items.Add(new ProductItem { Amount = 1, Product = new MenuItem(), Price = 200, ResultSum = 0, TaxPercent = 18 });
            var figures = OrderItemsHelper.GetOrderItems(order, new Named())
                .Select(x => FormattableString.Invariant($"{x.DiscountSum} {x.DiscountPercent} {x.VATPercent} {x.VATSum:0.####} {x.DishDiscountSumIntwithoutVAT:0.####} {x.SumAfterDiscountWithoutVAT:0.####}"));
            Assert.Equal(new[] { "50 0.25 0.18 22.8814 127.1186 127.1186", "50 0.25 0.01 1.4851 148.5149 148.5149", "200 1 0.18 0 0 0" }, figures);
        }
    }
}
