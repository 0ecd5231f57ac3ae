/*
 * Adds an exchange rate. It builds the entity from the command's value date and rate, then passes
 * it to ExchangeRateService.AddAsync. It saves through the unit of work only when that call
 * reports no error.
 */
using Application.Common.Abstractions.Data;
using Application.Common.Abstractions.Messaging;
using Domain.Common.Abstractions;
using Domain.Features.ExchangeRates;

namespace Application.Features.ExchangeRates.Commands;

public sealed record AddExchangeRateCommand(DateTime ValueDate, decimal Rate) : ICommand;

internal sealed class AddExchangeRateCommandHandler : ICommandHandler<AddExchangeRateCommand>
{
    private readonly ExchangeRateService _exchangeRateService;
    private readonly IUnitOfWork _unitOfWork;

    public AddExchangeRateCommandHandler(ExchangeRateService exchangeRateService, IUnitOfWork unitOfWork)
    {
        _exchangeRateService = exchangeRateService;
        _unitOfWork = unitOfWork;
    }

    public async ValueTask<Result> HandleAsync(AddExchangeRateCommand command, CancellationToken cancellationToken)
    {
        var exchangeRate = ExchangeRate.Create(command.ValueDate, command.Rate);
        var result = await _exchangeRateService.AddAsync(exchangeRate, cancellationToken);

        // A service error is returned as is, and the save below is skipped.
        if (result.HasError)
            return result;

        // If the save throws, the exception propagates and Success is never returned. Its row
        // count is discarded.
        await _unitOfWork.SaveChangesAsync(cancellationToken);

        return Result.Success();
    }
}
