/*
 * Maps a unit-system name to UnitOfMeasure: exactly "Inch" gives Imperial, and any other string
 * gives Metric.
 */
using IXVANOR.Mapping.Tool.DataContracts.Models;

namespace IXVANOR.Cam.GenericCamUI.Helpers
{
    public static class Converter
    {
        public static UnitOfMeasure StringToUnitOfMeasure(string unitSystem)
        {
            return unitSystem.Equals("Inch") ? UnitOfMeasure.Imperial : UnitOfMeasure.Metric;
        }
    }
}
