/*
 * Named reference row; its Id is the key by EF Core convention.
 */
namespace Domain.Features.Companies;

public class Company
{
    public int Id { get; set; }
    public string Name { get; set; }
}
