/*
 * Updates an exchange rate. It builds the entity from the command's id, value date and rate, and
 * passes it to ExchangeRateService.UpdateAsync. It saves through the unit of work only when the
 * update succeeds.
 */
using Application.Common.Abstractions.Data;
using Application.Common.Abstractions.Messaging;
using Domain.Common.Abstractions;
using Domain.Features.ExchangeRates;

namespace Application.Features.ExchangeRates.Commands;

public sealed record UpdateExchangeRateCommand(int Id, DateTime ValueDate, decimal Rate) : ICommand;

internal sealed class UpdateExchangeRateCommandHandler : ICommandHandler<UpdateExchangeRateCommand>
{
    private readonly ExchangeRateService _exchangeRateService;
    private readonly IUnitOfWork _unitOfWork;

    public UpdateExchangeRateCommandHandler(ExchangeRateService exchangeRateService, IUnitOfWork unitOfWork)
    {
        _exchangeRateService = exchangeRateService;
        _unitOfWork = unitOfWork;
    }

    public async ValueTask<Result> HandleAsync(UpdateExchangeRateCommand command, CancellationToken cancellationToken)
    {
        // This uses the three-argument Create, so the id from the command is kept. The add path's
        // Create takes only date and rate.
        var exchangeRate = ExchangeRate.Create(command.Id, command.ValueDate, command.Rate);
        var result = await _exchangeRateService.UpdateAsync(exchangeRate, cancellationToken);
        // On error the service's Result goes back unchanged, before any save.
        if (result.HasError)
            return result;

        // An exception here propagates, so the method never reports success for an update that
        // failed to save.
        await _unitOfWork.SaveChangesAsync(cancellationToken);

        return Result.Success();
    }
}
