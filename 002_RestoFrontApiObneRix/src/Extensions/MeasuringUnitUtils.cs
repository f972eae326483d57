using Resto.Front.Api.ObneRix.Enums;
using System;

namespace Resto.Front.Api.ObneRix.Extensions
{
    internal static class MeasuringUnitUtils
    {
        /// <summary>
        /// The unit is kept only if it parses as a QuantityUnit name. Otherwise, including for null
        /// or blank input, it becomes "u".
        /// </summary>
        internal static string ValidateUnitOrDefault(this string unit)
        {
            // Enum.TryParse also accepts numeric strings, so "1" passes and is returned unchanged.
            return !string.IsNullOrWhiteSpace(unit) && Enum.TryParse<QuantityUnit>(unit, out var _) ? unit : QuantityUnit.u.ToString();
        }
    }
}
