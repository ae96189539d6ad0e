/*
 * Pins the unit mapping: "Inch" gives Imperial, and any other unit name, such as "Millimeter",
 * gives Metric.
 */
using IXVANOR.Mapping.Tool.DataContracts.Models;
using Xunit;

namespace IXVANOR.Cam.GenericCamUI.Helpers.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void InchIsImperialAndAnythingElseMetric()
        {
            Assert.Equal(UnitOfMeasure.Imperial, Converter.StringToUnitOfMeasure("Inch"));
            Assert.Equal(UnitOfMeasure.Metric, Converter.StringToUnitOfMeasure("Millimeter"));
        }
    }
}
