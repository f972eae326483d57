/*
 * Holds one invoice row. The constructor sets the values that come from the order and its
 * register, and these stay read-only afterwards. The dish, discount and VAT figures are settable
 * properties. As the tests show, the two percent properties hold fractions, not percents.
 */
using System;

namespace Resto.Front.Api.ObneRix.Models
{
    /// <summary>
    /// One invoice row, named after the sales report's columns.
    /// </summary>
    internal sealed class Datum
    {
        internal Datum(string cashRegisterName, string cashier, DateTime closeTime, int orderNum, string payTypes, string restaurantSection, string payTypesIsPrintCheque)
        {
            CashRegisterName = cashRegisterName;
            Cashier = cashier;
            CloseTime = closeTime;
            OrderNum = orderNum;
            PayTypes = payTypes;
            RestaurantSection = restaurantSection;
            PayTypesIsPrintCheque = payTypesIsPrintCheque;
        }

        public string CashRegisterName { get; }
        public string Cashier { get; }
        public DateTime CloseTime { get; }
        public int OrderNum { get; }
        public string PayTypes { get; }
        public string RestaurantSection { get; }
        public string PayTypesIsPrintCheque { get; }

        /// <summary>
        /// In the tests, 2 × 100 = 200 paid with 150 gives a DiscountSum of 50 and a fraction of 50
        /// / 200 = 0.25.
        /// </summary>
        public double DiscountPercent { get; set; }
        public double DiscountSum { get; set; }
        public int DishAmountInt { get; set; }
        public double DishDiscountSumIntwithoutVAT { get; set; }
        public string DishMeasureUnit { get; set; }
        public string DishName { get; set; }
        public int DishSumInt { get; set; }
        /// <summary>
        /// A tax percent of 18 becomes 0.18. In the tests, an item without a tax percent gets 0.01.
        /// </summary>
        public double VATPercent { get; set; }
        /// <summary>
        /// The VAT contained in the discounted sum: 150 × 0.18 / 1.18 ≈ 22.8814, which leaves
        /// 127.1186 as the sum without VAT.
        /// </summary>
        public double VATSum { get; set; }
        public double SumAfterDiscountWithoutVAT { get; set; }
    }
}
