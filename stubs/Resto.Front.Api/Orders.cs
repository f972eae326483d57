// Stand-in for the POS front's plug-in API: a closed order as the front hands it over. Only what the plug-in reads.
using System;
using System.Collections.Generic;

namespace Resto.Front.Api.Data.Orders
{
    public interface IOrder
    {
        int Number { get; }
        IReadOnlyList<IPayment> Payments { get; }
        IReadOnlyList<ITable> Tables { get; }
        INamed Cashier { get; }
        DateTime? CloseTime { get; }
        IReadOnlyList<IOrderRootItem> Items { get; }
    }

    public interface INamed
    {
        string Name { get; }
    }

    public interface IPayment
    {
        INamed Type { get; }
    }

    public interface ITable
    {
        INamed RestaurantSection { get; }
    }

    /// <summary>
    /// A product or a service as the menu holds it.
    /// </summary>
    public interface IMenuItem : INamed
    {
        string FullName { get; }
        string MeasuringUnitName { get; }
    }

    public interface IOrderRootItem
    {
    }

    public interface IOrderCompoundItemComponent
    {
        decimal Price { get; }
        decimal ResultSum { get; }
        decimal? TaxPercent { get; }
        IMenuItem Product { get; }
    }

    public interface IOrderProductItem : IOrderRootItem, IOrderCompoundItemComponent
    {
        decimal Amount { get; }
    }

    public interface IOrderCompoundItem : IOrderRootItem
    {
        decimal Amount { get; }
        IOrderCompoundItemComponent PrimaryComponent { get; }
        IOrderCompoundItemComponent SecondaryComponent { get; }
    }

    public interface IOrderServiceItem : IOrderRootItem
    {
        decimal Price { get; }
        decimal ResultSum { get; }
        decimal? TaxPercent { get; }
        IMenuItem Service { get; }
    }
}
