/*
 * Turns an add-transaction command into a call to TransactionService.AddAsync, then commits the
 * unit of work only when that call succeeds. The service call and the save share one try block, so
 * an exception from either is logged and turned into Result.Unknown. A failure result from the
 * service is returned unchanged and nothing is saved.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Application.Common.Abstractions.Data;
using Application.Common.Abstractions.Messaging;
using Domain.Common.Abstractions;
using Domain.Features.Transactions;
using Microsoft.Extensions.Logging;

namespace Application.Features.Transactions.Commands
{
    /// <summary>
    /// DateOfReDelivery is the only nullable field, and every field is forwarded to the service in
    /// declaration order.
    /// </summary>
    public sealed record AddTransactionCommand(string InvoiceNumber, int VesselId, int CompanyId, string TimeCharter, string PlaceOfDelivery, string PlaceOfRedelivery, DateTime DateOfDelivery, DateTime? DateOfReDelivery, 
        int DurationOfContractInDays, decimal DailyRate, int CreatedBy) : ICommand;

    public sealed class AddTransactionCommandHandler : ICommandHandler<AddTransactionCommand>
    {
        private readonly TransactionService _transactionService;
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger<AddTransactionCommandHandler> _logger;

        public AddTransactionCommandHandler(TransactionService transactionService, IUnitOfWork unitOfWork, ILogger<AddTransactionCommandHandler> logger)
        {
            _transactionService = transactionService;
            _unitOfWork = unitOfWork;
            _logger = logger;
        }

        public async ValueTask<Result> HandleAsync(AddTransactionCommand command, CancellationToken cancellationToken)
        {
            try
            {
                var result = await _transactionService.AddAsync(command.InvoiceNumber, command.VesselId, command.CompanyId, command.TimeCharter, command.PlaceOfDelivery, command.PlaceOfRedelivery, command.DateOfDelivery,
                    command.DateOfReDelivery, command.DurationOfContractInDays, command.DailyRate, command.CreatedBy, cancellationToken);
                
                // SaveChangesAsync runs only after the service reports success, so a failed result
                // goes back without a commit.
                if(result.IsSuccess) await _unitOfWork.SaveChangesAsync(cancellationToken);

                return result;
            }
            catch (Exception e)
            {
                _logger.LogError(e, e.Message);
                // Cancellation is also caught here, because OperationCanceledException derives
                // from Exception, and it comes back as Result.Unknown.
                return Result.Unknown;
            }
        }
    }
}
