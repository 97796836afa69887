/*
 * Converts lengths between metric and English units. The value is first brought to a base unit:
 * millimetres for metric sources, or thousandths of an inch, which the MIL type uses unscaled, for
 * English ones. It then crosses systems with an inch-to-millimetre factor when needed and is
 * scaled to the target unit. The pixel helpers run the same conversion and multiply by a DPI, and
 * two small lookups map unit types to systems and back.
 */
namespace Zaldazo.Utilities
{
    #region Using Statements.
    using System;
    using System.Linq;
    #endregion

    /// <summary>
    /// Units Helper.
    /// </summary>
    public static class UnitsHelper
    {
        /// <summary>
        /// Converts a value from source system to destination system.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="srcUnits">The source system.</param>
        /// <param name="dstUnits">The destination system.</param>
        /// <returns>The value in destination system.</returns>
        public static double Convert(double value, UnitType srcUnits, UnitType dstUnits)
        {
            double returnValue = value;

            // Get starting system.
            UnitSystem fromSystem = UnitSystem.Metric;

            // Metric.
            if (srcUnits >= UnitType.NM && srcUnits <= UnitType.M)
            {
                switch (srcUnits)
                {
                    case UnitType.NM:
                        returnValue = value / 1000000;
                        break;

                    case UnitType.UM:
                        returnValue = value / 1000;
                        break;

                    case UnitType.CM:
                        returnValue = value * 10;
                        break;

                    case UnitType.M:
                        returnValue = value * 1000;
                        break;

                    default:
                        break;
                }
            }
            
            // English.
            if (srcUnits >= UnitType.MIL && srcUnits <= UnitType.FT)
            {
                fromSystem = UnitSystem.English;
                switch (srcUnits)
                {
                    case UnitType.FT:
                        returnValue = value * 12000;
                        break;

                    case UnitType.INCH:
                        returnValue = value * 1000;
                        break;

                    default:
                        break;
                }
            }

            // Convert to destination system.
            if (dstUnits >= UnitType.NM && dstUnits <= UnitType.M)
            {
                if ((fromSystem == UnitSystem.English))
                {
                    // English base units to millimetres: each thousandth of an inch is 0.0254 mm.
                    // Example: 2 INCH becomes 2000, times 0.0254 is 50.8 mm, and the CM case
                    // divides by 10 to give 5.08.
                    returnValue = returnValue * 0.0254;
                }

                switch (dstUnits)
                {
                    case UnitType.NM:
                        returnValue = returnValue * 1000000;
                        break;

                    case UnitType.UM:
                        returnValue = returnValue * 1000;
                        break;

                    case UnitType.CM:
                        returnValue = returnValue / 10;
                        break;

                    case UnitType.M:
                        returnValue = returnValue / 1000;
                        break;

                    default:
                        break;
                }
            }

            // English.
            if (dstUnits >= UnitType.MIL && dstUnits <= UnitType.FT)
            {
                if (fromSystem != UnitSystem.English)
                {
                    // Millimetres to thousandths of an inch: multiply by the inches per
                    // millimetre, then by 1000. Example: 1 M is 1000 mm, giving about 39370.08,
                    // and the FT case divides by 12000 to give about 3.2808.
                    returnValue = (returnValue * .03937007874015748) * 1000;
                }

                switch (dstUnits)
                {
                    case UnitType.FT:
                        returnValue = returnValue / 12000;
                        break;

                    case UnitType.INCH:
                        returnValue = returnValue / 1000;
                        break;

                    default:
                        break;
                }
            }

            // A destination outside both ranges returns the value still in the base unit of the
            // source system.
            return returnValue;
        }

        public static double ConvertToPixel(double value, UnitType srcUnits, UnitType dstUnits, double dpi)
        {
            // The product is in pixels when the conversion ends in inches and dpi is dots per
            // inch.
            return Convert(value, srcUnits, dstUnits) * dpi;
        }

        public static double ConvertToPixel(double value, UnitType srcUnits, double dpi)
        {
            return Convert(value, srcUnits, UnitType.INCH) * dpi;
        }
        
        public static double GetPixelScaleFactor(UnitType srcUnits, double dpi)
        {
            // Gives pixels per one source unit: for MM at 96 dpi, 1 mm is about 0.03937 inch,
            // giving about 3.78.
            return Convert(1, srcUnits, UnitType.INCH) * dpi;
        }

        /// <summary>
        /// Determines the unit system for a given unit type.
        /// </summary>
        /// <param name="type">The unit type.</param>
        /// <returns>The unit system.</returns>
        public static UnitSystem UnitSystemFromType(UnitType type)
        {
            UnitSystem unitSystem = UnitSystem.English;
            // Only these five types count as metric; every other value is reported as English.
            if (type == UnitType.M || type == UnitType.MM || type == UnitType.NM || type == UnitType.UM || type == UnitType.CM)
            {
                unitSystem = UnitSystem.Metric;
            }

            return unitSystem;
        }

        /// <summary>
        /// Gets the unit type based on the unit system.
        /// </summary>
        /// <param name="system">The unit system.</param>
        /// <returns>The unit type for the unit system.</returns>
        public static UnitType ECADUnitTypeFromSystem(UnitSystem system)
        {
            // Any system other than English maps to MM.
            if (system == UnitSystem.English)
            {
                return UnitType.INCH;
            }
            else
            {
                return UnitType.MM;
            }
        }
    }
}
