/*
 * Turns a closed order into rows of Datum for reporting. GetOrderItems builds one Datum from
 * order-level data: register name, cashier, close time, number, payment type names and the section
 * of the first table. It then uses SelectMany to turn each root item into rows, lazily. A product
 * or service item gives one row, and a compound item gives one row for its primary component plus
 * a second when it has a secondary component. Each row builder first runs
 * CalculateProductItemValues on the line's total price and result sum, then writes those figures
 * with name, unit, amount and unit price into the Datum through the second CreateDatum overload
 * and returns it.
 */
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.ObneRix.Extensions;
using Resto.Front.Api.ObneRix.Models;
using Resto.Front.Api.ObneRix.Resourses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Resto.Front.Api.ObneRix.Helpers
{
    internal sealed class OrderItemsHelper
    {
        #region Constants

        /// <summary>
        /// Row amount for every service item, so a service price is treated as the whole row total.
        /// </summary>
        private const int DEFAULT_AMOUNT = 1;
        /// <summary>
        /// Tax percent used whenever a line's TaxPercent is null. It enters the VAT formula as 1
        /// percent and becomes the row's VATPercent as 1 / 100 = 0.01.
        /// </summary>
        private const int DEFAULT_VAT = 1;

        #endregion Constants

        /// <summary>
        /// Only the order-level Datum is built when this is called. The rows, and any
        /// NotSupportedException for an unknown item type, appear only as the result is enumerated.
        /// </summary>
        internal static IEnumerable<Datum> GetOrderItems(IOrder order, ICashRegisterInfo cashRegisterInfo)
        {
            #region AdditionalInfo

            var orderNumber = order.Number;
            // Payment type names in payment order; for example, payments of types Cash and Card
            // give "Cash, Card", and an order with no payments gives an empty string.
            var payments = string.Join(", ", order.Payments.Select(x => x.Type.Name));
            // The order must have at least one table: FirstOrDefault returns null when there are
            // none, and reading RestaurantSection on null throws NullReferenceException.
            var restaurantSection = order.Tables.FirstOrDefault().RestaurantSection.Name;
            var payTypesIsPrintCheque = "FISCAL"; /*OLAP 3.3.309 doesn't expose API to access PaymentType.IsPrintCheque.
                                                        * Assuming we do not print cheques with credit cards.
                                                        */

            #endregion AdditionalInfo

            var datum = CreateDatum(order, cashRegisterInfo, orderNumber, payments, restaurantSection, payTypesIsPrintCheque);

            // Each root item yields one or two rows, in the order of order.Items.
            return order.Items.SelectMany(x => CreateOrderItems(x, datum));
        }

        /// <summary>
        /// This is an iterator, so the switch runs for each root item during enumeration. The type
        /// patterns are tried from top to bottom, and the first match wins.
        /// </summary>
        private static IEnumerable<Datum> CreateOrderItems(IOrderRootItem orderItem, Datum datum)
        {
            switch (orderItem)
            {
                case IOrderProductItem productItem:
                    {
                        yield return CreateProductItem(productItem, datum);
                        break;
                    }
                case IOrderCompoundItem compoundItem:
                    {
                        yield return CreateCompoundPrimaryItem(compoundItem, datum);

                        // The primary row always comes first; the secondary row is added only when
                        // the compound item has a second component.
                        if (compoundItem.SecondaryComponent != null)
                            yield return CreateCompoundSecondaryItem(compoundItem, datum);

                        break;
                    }
                case IOrderServiceItem serviceItem:
                    {
                        yield return CreateServiceItem(serviceItem, datum);
                        break;
                    }
                default:
                    {
                        // Any other root item type ends enumeration with this exception, and rows
                        // already yielded stay with the consumer.
                        throw new NotSupportedException($"{orderItem.GetType().Name} {Resource.NotSupported}");
                    }
            }
        }

        private static Datum CreateServiceItem(IOrderServiceItem orderServiceItem, Datum datum)
        {
            // The price is passed as is, without multiplying by an amount, because the row amount
            // is fixed at DEFAULT_AMOUNT.
            CalculateProductItemValues(price: orderServiceItem.Price,
                                       resultSum: orderServiceItem.ResultSum,
                                       taxPercent: orderServiceItem.TaxPercent,
                                       discountSum: out var discountSum,
                                       discountPercent: out var discountPercent,
                                       vATSum: out var vATSum,
                                       dishDiscountSumIntwithoutVAT: out var dishDiscountSumIntwithoutVAT,
                                       sumAfterDiscountWithoutVAT: out var sumAfterDiscountWithoutVAT);

            // DishSumInt gets the service price and is truncated to an int in CreateDatum. The
            // name falls back to Service.Name only when FullName is null or empty.
            return CreateDatum(datum: datum,
                               discountPercent: discountPercent,
                               discountSum: discountSum,
                               dishAmountInt: DEFAULT_AMOUNT, // ServiceItem.Amount is null so we use default value
                               dishDiscountSumIntwithoutVAT: dishDiscountSumIntwithoutVAT,
                               dishMeasureUnit: orderServiceItem.Service.MeasuringUnitName.ValidateUnitOrDefault(),

                               /*If service.Name is an empty string than there is no such a service*/
                               dishName: string.IsNullOrEmpty(orderServiceItem.Service.FullName)
                                            ? orderServiceItem.Service.Name
                                            : orderServiceItem.Service.FullName,
                               dishSumInt: orderServiceItem.Price,
                               vATPercent: (orderServiceItem.TaxPercent ?? DEFAULT_VAT) / 100,
                               vATSum: vATSum,
                               sumAfterDiscountWithoutVAT: sumAfterDiscountWithoutVAT);
        }

        /// <summary>
        /// Builds the row for SecondaryComponent, which the caller must have checked for null, as
        /// CreateOrderItems does.
        /// </summary>
        private static Datum CreateCompoundSecondaryItem(IOrderCompoundItem compoundItem, Datum datum)
        {
            #region CompoundItemSecondaryComponent

            var compoundComponent = compoundItem.SecondaryComponent;

            // Both components are scaled by the compound item's own amount. For example, a
            // component price of 50 with Amount 2 gives a row price of 100, which is set against
            // the component's ResultSum.
            CalculateProductItemValues(price: compoundComponent.Price * compoundItem.Amount,
                                       resultSum: compoundComponent.ResultSum,
                                       taxPercent: compoundComponent.TaxPercent,
                                       discountSum: out var discountSum,
                                       discountPercent: out var discountPercent,
                                       vATSum: out var vATSum,
                                       dishDiscountSumIntwithoutVAT: out var dishDiscountSumIntwithoutVAT,
                                       sumAfterDiscountWithoutVAT: out var sumAfterDiscountWithoutVAT);

            #endregion CompoundItemSecondaryComponent

            // The row keeps the unit component price as DishSumInt, while the discount and VAT
            // figures cover the whole amount.
            return CreateDatum(datum: datum,
                               discountPercent: discountPercent,
                               discountSum: discountSum,
                               dishAmountInt: compoundItem.Amount,
                               dishDiscountSumIntwithoutVAT: dishDiscountSumIntwithoutVAT,
                               dishMeasureUnit: compoundComponent.Product.MeasuringUnitName.ValidateUnitOrDefault(),

                               /*If product.Name is an empty string than there is no such a product*/
                               dishName: string.IsNullOrEmpty(compoundComponent.Product.FullName)
                                            ? compoundComponent.Product.Name
                                            : compoundComponent.Product.FullName,
                               dishSumInt: compoundComponent.Price,
                               vATPercent: (compoundComponent.TaxPercent ?? DEFAULT_VAT) / 100,
                               vATSum: vATSum,
                               sumAfterDiscountWithoutVAT: sumAfterDiscountWithoutVAT);
        }

        /// <summary>
        /// Builds the row for PrimaryComponent, which is read without a null check.
        /// </summary>
        private static Datum CreateCompoundPrimaryItem(IOrderCompoundItem compoundItem, Datum datum)
        {
            #region CompoundItemPrimaryComponent

            var compoundComponent = compoundItem.PrimaryComponent; 

            CalculateProductItemValues(price: compoundComponent.Price * compoundItem.Amount,
                                       resultSum: compoundComponent.ResultSum,
                                       taxPercent: compoundComponent.TaxPercent,
                                       discountSum: out var discountSum,
                                       discountPercent: out var discountPercent,
                                       vATSum: out var vATSum,
                                       dishDiscountSumIntwithoutVAT: out var dishDiscountSumIntwithoutVAT,
                                       sumAfterDiscountWithoutVAT: out var sumAfterDiscountWithoutVAT);

            #endregion CompoundItemPrimaryComponent

            return CreateDatum(datum: datum,
                               discountPercent: discountPercent,
                               discountSum: discountSum,
                               dishAmountInt: compoundItem.Amount,
                               dishDiscountSumIntwithoutVAT: dishDiscountSumIntwithoutVAT,
                               dishMeasureUnit: compoundComponent.Product.MeasuringUnitName.ValidateUnitOrDefault(),

                               /*If product.Name is an empty string than there is no such a product*/
                               dishName: string.IsNullOrEmpty(compoundComponent.Product.FullName)
                                            ? compoundComponent.Product.Name
                                            : compoundComponent.Product.FullName,
                               dishSumInt: compoundComponent.Price,
                               vATPercent: (compoundComponent.TaxPercent ?? DEFAULT_VAT) / 100,
                               vATSum: vATSum,
                               sumAfterDiscountWithoutVAT: sumAfterDiscountWithoutVAT);
        }

        /// <summary>
        /// Builds the single row for a plain product line.
        /// </summary>
        private static Datum CreateProductItem(IOrderProductItem productItem, Datum datum)
        {
            // Price times amount gives the gross line total before discount, for example 65 × 2 =
            // 130, which is compared with ResultSum.
            CalculateProductItemValues(price: productItem.Price * productItem.Amount,
                                       resultSum: productItem.ResultSum,
                                       taxPercent: productItem.TaxPercent,
                                       discountSum: out var discountSum,
                                       discountPercent: out var discountPercent,
                                       vATSum: out var vATSum,
                                       dishDiscountSumIntwithoutVAT: out var dishDiscountSumIntwithoutVAT,
                                       sumAfterDiscountWithoutVAT: out var sumAfterDiscountWithoutVAT);

            return CreateDatum(datum: datum,
                               discountPercent: discountPercent,
                               discountSum: discountSum,
                               dishAmountInt: productItem.Amount,
                               dishDiscountSumIntwithoutVAT: dishDiscountSumIntwithoutVAT,
                               dishMeasureUnit: productItem.Product.MeasuringUnitName.ValidateUnitOrDefault(),

                               /*If product.Name is an empty string than there is no such a product*/
                               dishName: string.IsNullOrEmpty(productItem.Product.FullName)
                                            ? productItem.Product.Name
                                            : productItem.Product.FullName,
                               dishSumInt: productItem.Price,
                               vATPercent: (productItem.TaxPercent ?? DEFAULT_VAT) / 100,
                               vATSum: vATSum,
                               sumAfterDiscountWithoutVAT: sumAfterDiscountWithoutVAT);
        }

        /// <summary>
        /// The price passed in is for the whole amount, like resultSum, so every result is for the whole row.
        /// </summary>
        private static void CalculateProductItemValues(decimal price, decimal resultSum, decimal? taxPercent, out decimal discountSum, out decimal discountPercent, out decimal vATSum, out decimal dishDiscountSumIntwithoutVAT, out decimal sumAfterDiscountWithoutVAT)
        {
            // This is the 100 percent base that the tax percent is added to in the VAT divisor
            // below.
            var vATMultiplier = 100;
            // Positive for a discount and negative when resultSum is above price; for example, 130
            // and 118 give 12.
            discountSum = (price - resultSum);
            // This is a fraction, not a percent: 200 and 150 give 0.25. A zero price gives 0, and a
            // zero resultSum gives 1, a full discount.
            discountPercent = (price == 0.0m) ? 0.0m : (1.0m - (resultSum / price));
            // A null tax counts as DEFAULT_VAT percent.
            var vATResult = resultSum * (taxPercent ?? DEFAULT_VAT);
            // This takes the VAT already inside a gross sum. For example, 118 at 18 gives 2124 /
            // 118 = 18. With a null tax it gives resultSum / 101.
            vATSum = vATResult / (vATMultiplier + (taxPercent ?? DEFAULT_VAT));
            // With price 130, resultSum 118 and tax 18, vATSum is 18 and discountSum is 12, so
            // (130 - 18) - 12 = 100. Algebraically this works out to resultSum - vATSum, the same
            // value as sumAfterDiscountWithoutVAT.
            dishDiscountSumIntwithoutVAT = (price - vATSum) - discountSum;
            // This is resultSum with its VAT taken out.
            sumAfterDiscountWithoutVAT = resultSum - vATSum;
        }

        /// <summary>
        /// Fills the order-level fields once per order. CloseTime.Value throws
        /// InvalidOperationException when the order has no close time, so the order must already be
        /// closed.
        /// </summary>
        private static Datum CreateDatum(IOrder order, ICashRegisterInfo cashRegisterInfo, int orderNumber, string payments, string restaurantSection, string payTypesIsPrintCheque)
        {
            return new Datum(cashRegisterInfo.FriendlyName,
                             order.Cashier.Name,
                             order.CloseTime.Value,
                             orderNumber,
                             payments,
                             restaurantSection,
                             payTypesIsPrintCheque);
        }

        /// <summary>
        /// Writes the row figures onto the given Datum and returns it. The int casts truncate
        /// toward zero, so an amount of 1.5 becomes 1 and a price of 99.90 becomes 99, while the
        /// other decimals become doubles.
        /// </summary>
        private static Datum CreateDatum(Datum datum, decimal discountPercent, decimal discountSum, decimal dishAmountInt, decimal dishDiscountSumIntwithoutVAT, string dishMeasureUnit, string dishName, decimal dishSumInt, decimal? vATPercent, decimal vATSum, decimal sumAfterDiscountWithoutVAT)
        {
            datum.DiscountPercent = (double)discountPercent;
            datum.DiscountSum = (double)discountSum;
            datum.DishAmountInt = (int)dishAmountInt;
            datum.DishDiscountSumIntwithoutVAT = (double)dishDiscountSumIntwithoutVAT;
            datum.DishMeasureUnit = dishMeasureUnit;
            datum.DishName = dishName;
            datum.DishSumInt = (int)dishSumInt;
            // Casting a null decimal? to double throws InvalidOperationException. Every caller
            // passes a value already defaulted with DEFAULT_VAT, so it is not null here.
            datum.VATPercent = (double)vATPercent;
            datum.VATSum = (double)vATSum;
            datum.SumAfterDiscountWithoutVAT = (double)sumAfterDiscountWithoutVAT;
            return datum;
        }

    }
}
