/*
 * Holds the fee percentage and daily rate. The context seeds one row, Create(1, 0m, 0m), through
 * this factory.
 */
namespace Domain.Features.Settings;

public class Setting
{
    public int Id { get; set; }
    public decimal CabotageFeeInPercentage { get; set; }
    public decimal DailyRate { get; set; }

    public static Setting Create(int id, decimal cabotageFeeInPercentage, decimal dailyRate)
        => new() { Id = id, CabotageFeeInPercentage = cabotageFeeInPercentage, DailyRate = dailyRate };
}
