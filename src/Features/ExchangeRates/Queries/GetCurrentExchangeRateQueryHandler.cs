/*
 * Returns the current exchange rate from ExchangeRateService.GetCurrentAsync, passing its Result
 * through. The handler uses the parameterless contract, so no query object is involved.
 */
using Application.Common.Abstractions.Messaging;
using Domain.Common.Abstractions;
using Domain.Features.ExchangeRates;

namespace Application.Features.ExchangeRates.Queries;
public sealed class GetCurrentExchangeRateQueryHandler : IQueryHandler<ExchangeRate>
{
    private readonly ExchangeRateService _exchangeRateService;

    public GetCurrentExchangeRateQueryHandler(ExchangeRateService exchangeRateService)
    {
        _exchangeRateService = exchangeRateService;
    }

    public async ValueTask<Result<ExchangeRate>> HandleAsync(CancellationToken cancellationToken)
        => await _exchangeRateService.GetCurrentAsync(cancellationToken);
}
