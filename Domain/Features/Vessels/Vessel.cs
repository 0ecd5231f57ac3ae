/*
 * Named vessel; VesselTypeId holds a VesselType's Id, which the tests seed as 1.
 */
namespace Domain.Features.Vessels;

public class Vessel
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int VesselTypeId { get; set; }
}
