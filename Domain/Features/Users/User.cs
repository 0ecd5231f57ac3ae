/*
 * Named row; its Id is the key by EF Core convention.
 */
namespace Domain.Features.Users;

public class User
{
    public int Id { get; set; }
    public string Name { get; set; }
}
