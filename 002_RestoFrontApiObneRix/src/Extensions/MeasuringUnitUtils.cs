using Resto.Front.Api.ObneRix.Enums;
using System;

namespace Resto.Front.Api.ObneRix.Extensions
{
    internal static class MeasuringUnitUtils
    {
        /// <summary>
        /// The unit is kept only if it is a QuantityUnit name. Otherwise, including for null
        /// or blank input, it becomes "u".
        /// </summary>
        internal static string ValidateUnitOrDefault(this string unit)
        {
            return !string.IsNullOrWhiteSpace(unit) && Enum.IsDefined(typeof(QuantityUnit), unit) ? unit : QuantityUnit.u.ToString();
        }
    }
}
