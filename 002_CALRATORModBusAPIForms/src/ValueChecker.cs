/*
 * Clamps a decimal into an inclusive range, returning the nearer bound when the value falls
 * outside it.
 */
namespace CALRATOR.ModBusAPI.Forms
{
    public class ValueChecker
    {
        public static decimal CheckDecimalValue(decimal value, decimal minimum, decimal maximum)
        {
            if(value < minimum)
                return minimum;

            // Example: value 12 with minimum 0 and maximum 10 returns 10.
            if(value > maximum)
                return maximum;

            return value;
        }
    }
}
