// Stand-in for the data contract of the IXVANOR mapping tool, another product that no registry serves.
namespace IXVANOR.Mapping.Tool.DataContracts.Models
{
    public enum UnitOfMeasure
    {
        Metric,
        Imperial
    }
}
