/*
 * Unit names that ValidateUnitOrDefault keeps, matched by exact, case-sensitive name.
 */
namespace Resto.Front.Api.ObneRix.Enums
{
    internal enum QuantityUnit
    {
        kg = 1,
        L,
        u,
        h,
        m,
        m2
    }
}
