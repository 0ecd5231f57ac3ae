/*
 * Follows the add flow for an existing transaction. The command's Id and fields go to
 * TransactionService.UpdateAsync, and the unit of work is saved only if that call returns success.
 * Exceptions from the update or the save are logged and mapped to Result.Unknown. A failure result
 * from the service passes through unsaved.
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
    /// Has the same fields as the add command, with Id selecting the record and ModifiedBy in place
    /// of CreatedBy.
    /// </summary>
    public sealed record UpdateTransactionCommand(int Id, string InvoiceNumber, int VesselId, int CompanyId, string TimeCharter, string PlaceOfDelivery, string PlaceOfRedelivery, DateTime DateOfDelivery, DateTime? DateOfReDelivery, 
        int DurationOfContractInDays, decimal DailyRate, int ModifiedBy) : ICommand;

    public sealed class UpdateTransactionCommandHandler : ICommandHandler<UpdateTransactionCommand>
    {
        private readonly TransactionService _transactionService;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// The logger's category is AddTransactionCommandHandler, so errors from this handler are
        /// logged under that category name.
        /// </summary>
        private readonly ILogger<AddTransactionCommandHandler> _logger;

        public UpdateTransactionCommandHandler(TransactionService transactionService, IUnitOfWork unitOfWork, ILogger<AddTransactionCommandHandler> logger)
        {
            _transactionService = transactionService;
            _unitOfWork = unitOfWork;
            _logger = logger;
        }

        public async ValueTask<Result> HandleAsync(UpdateTransactionCommand command, CancellationToken cancellationToken)
        {
            try
            {
                var result = await _transactionService.UpdateAsync(command.Id, command.InvoiceNumber, command.VesselId, command.CompanyId, command.TimeCharter, command.PlaceOfDelivery, command.PlaceOfRedelivery,
                    command.DateOfDelivery, command.DateOfReDelivery, command.DurationOfContractInDays, command.DailyRate, command.ModifiedBy, cancellationToken);

                if (result.IsSuccess) await _unitOfWork.SaveChangesAsync(cancellationToken);

                return result;
            }
            catch (Exception e)
            {
                _logger.LogError(e, e.Message);
                // Cancellation exceptions land here too and come back as Result.Unknown instead of
                // being rethrown.
                return Result.Unknown;
            }
        }
    }
}
