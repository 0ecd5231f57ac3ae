/*
 * Lists, finds and stages exchange-rate rows through IUnitOfWork, turning not-found and duplicate
 * cases into failed Results instead of exceptions. The list comes back newest value date first.
 * The current rate is picked only from rows dated up to today. Add and update stage a change only
 * after their check passes, so a failed Result leaves nothing staged.
 */
using Application.Common.Abstractions.Data;
using Domain.Common.Abstractions;
using Domain.Features.ExchangeRates;
using Microsoft.EntityFrameworkCore;

namespace Application.Features.ExchangeRates;

/// <summary>
/// Reads and changes exchange rates; the handlers commit the changes.
/// </summary>
public sealed class ExchangeRateService
{
    private readonly IUnitOfWork _unitOfWork;

    public ExchangeRateService(IUnitOfWork unitOfWork)
    {
        _unitOfWork = unitOfWork;
    }

    public async Task<Result<List<ExchangeRate>>> GetAllAsync(CancellationToken cancellationToken)
        => Result<List<ExchangeRate>>.Success(
            await _unitOfWork.ExchangeRates.OrderByDescending(r => r.ValueDate).ToListAsync(cancellationToken));

    /// <summary>
    /// The rate with the latest value date that is not after today.
    /// </summary>
    public async Task<Result<ExchangeRate>> GetCurrentAsync(CancellationToken cancellationToken)
    {
        // Comparing against the start of tomorrow keeps every time of day on today's date. With
        // rates dated -7, -1 and +1 days, the +1 row is excluded and the -1 row wins.
        // DateTime.Today is the server's local date.
        var tomorrow = DateTime.Today.AddDays(1);
        var exchangeRate = await _unitOfWork.ExchangeRates
            .Where(r => r.ValueDate < tomorrow)
            .OrderByDescending(r => r.ValueDate)
            .FirstOrDefaultAsync(cancellationToken);

        return exchangeRate is null
            ? Result<ExchangeRate>.Failure("No exchange rate is in force today.")
            : Result<ExchangeRate>.Success(exchangeRate);
    }

    public async Task<Result> AddAsync(ExchangeRate exchangeRate, CancellationToken cancellationToken)
    {
        // Matches on the calendar day only, so a rate at 10:00 today counts as a duplicate of one
        // at midnight today.
        if (await _unitOfWork.ExchangeRates.AnyAsync(r => r.ValueDate.Date == exchangeRate.ValueDate.Date, cancellationToken))
            return Result.Failure($"An exchange rate for {exchangeRate.ValueDate:yyyy-MM-dd} already exists.");

        await _unitOfWork.ExchangeRates.AddAsync(exchangeRate, cancellationToken);
        return Result.Success();
    }

    public async Task<Result> UpdateAsync(ExchangeRate exchangeRate, CancellationToken cancellationToken)
    {
        // Update attaches the given object as modified, so every column is overwritten from it.
        // This check first turns an unknown Id into a failure.
        if (!await _unitOfWork.ExchangeRates.AnyAsync(r => r.Id == exchangeRate.Id, cancellationToken))
            return Result.Failure($"No exchange rate has Id {exchangeRate.Id}.");

        _unitOfWork.ExchangeRates.Update(exchangeRate);
        return Result.Success();
    }
}
