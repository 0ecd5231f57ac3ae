/*
 * Returns every exchange rate from ExchangeRateService.GetAllAsync unchanged. This handler uses
 * the typed query contract, unlike the current-rate handler.
 */
using Application.Common.Abstractions.Messaging;
using Domain.Common.Abstractions;
using Domain.Features.ExchangeRates;

namespace Application.Features.ExchangeRates.Queries;
/// <summary>
/// Carries no data. HandleAsync receives it but never reads it.
/// </summary>
public sealed record GetExchangeRatesQuery() : IQuery<List<ExchangeRate>>;

internal sealed class GetExchangeRatesQueryHandler : IQueryHandler<GetExchangeRatesQuery, List<ExchangeRate>>
{
    private readonly ExchangeRateService _exchangeRateService;

    public GetExchangeRatesQueryHandler(ExchangeRateService exchangeRateService)
    {
        _exchangeRateService = exchangeRateService;
    }

    public async ValueTask<Result<List<ExchangeRate>>> HandleAsync(GetExchangeRatesQuery query, CancellationToken cancellationToken)
        => await _exchangeRateService.GetAllAsync(cancellationToken);
}
