/*
 * Dated rate row. The two-argument Create passes Id 0, which EF Core treats as unset, so the
 * database assigns the key.
 */
namespace Domain.Features.ExchangeRates;

public class ExchangeRate
{
    public int Id { get; set; }
    public DateTime ValueDate { get; set; }
    public decimal Rate { get; set; }

    public static ExchangeRate Create(DateTime valueDate, decimal rate) => Create(0, valueDate, rate);

    public static ExchangeRate Create(int id, DateTime valueDate, decimal rate)
        => new() { Id = id, ValueDate = valueDate, Rate = rate };
}
