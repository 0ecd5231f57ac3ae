/*
 * Named reference row; its Id is the key by EF Core convention.
 */
namespace Domain.Features.Agents;

public class Agent
{
    public int Id { get; set; }
    public string Name { get; set; }
}
