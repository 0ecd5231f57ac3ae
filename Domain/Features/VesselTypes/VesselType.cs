/*
 * Named row that vessels point to through their VesselTypeId.
 */
namespace Domain.Features.VesselTypes;

public class VesselType
{
    public int Id { get; set; }
    public string Name { get; set; }
}
