/*
 * Creates new charter transactions and changes stored ones, both through SetValuesAsync, which
 * checks the vessel and company ids before copying any value. AddAsync stages the new entity only
 * after that check succeeds. UpdateAsync loads the tracked entity by key and lets the copy change
 * it in place, so the context sees the edits without an Update call. CreatedBy is set only on add,
 * and ModifiedBy only on a successful update.
 */
using Application.Common.Abstractions.Data;
using Domain.Common.Abstractions;
using Domain.Features.Transactions;
using Microsoft.EntityFrameworkCore;

namespace Application.Features.Transactions;

/// <summary>
/// Adds and changes charter transactions; the handlers commit the changes.
/// </summary>
public sealed class TransactionService
{
    private readonly IUnitOfWork _unitOfWork;

    public TransactionService(IUnitOfWork unitOfWork)
    {
        _unitOfWork = unitOfWork;
    }

    public async Task<Result> AddAsync(string invoiceNumber, int vesselId, int companyId, string timeCharter, string placeOfDelivery, string placeOfRedelivery,
        DateTime dateOfDelivery, DateTime? dateOfReDelivery, int durationOfContractInDays, decimal dailyRate, int createdBy, CancellationToken cancellationToken)
    {
        // CreatedBy is set here because SetValuesAsync copies only the shared fields; the entity
        // stays unattached until the checks pass.
        var transaction = new Transaction { CreatedBy = createdBy };
        var result = await SetValuesAsync(transaction, invoiceNumber, vesselId, companyId, timeCharter, placeOfDelivery, placeOfRedelivery,
            dateOfDelivery, dateOfReDelivery, durationOfContractInDays, dailyRate, cancellationToken);

        // Only a successful check adds the entity to the context, so a refused vessel or company
        // leaves nothing for the commit to write.
        if (result.IsSuccess) await _unitOfWork.Transactions.AddAsync(transaction, cancellationToken);

        return result;
    }

    public async Task<Result> UpdateAsync(int id, string invoiceNumber, int vesselId, int companyId, string timeCharter, string placeOfDelivery, string placeOfRedelivery,
        DateTime dateOfDelivery, DateTime? dateOfReDelivery, int durationOfContractInDays, decimal dailyRate, int modifiedBy, CancellationToken cancellationToken)
    {
        // FindAsync returns a tracked entity, from the tracker or the database, so the assignments
        // in SetValuesAsync are what the commit will save.
        var transaction = await _unitOfWork.Transactions.FindAsync([id], cancellationToken);
        if (transaction is null) return Result.Failure($"No transaction has Id {id}.");

        var result = await SetValuesAsync(transaction, invoiceNumber, vesselId, companyId, timeCharter, placeOfDelivery, placeOfRedelivery,
            dateOfDelivery, dateOfReDelivery, durationOfContractInDays, dailyRate, cancellationToken);

        // ModifiedBy changes only on success; on failure the tracked entity is untouched, because
        // the checks run before any assignment.
        if (result.IsSuccess) transaction.ModifiedBy = modifiedBy;

        return result;
    }

    /// <summary>
    /// Checks that the vessel and the company exist, then copies the values onto the transaction.
    /// </summary>
    private async Task<Result> SetValuesAsync(Transaction transaction, string invoiceNumber, int vesselId, int companyId, string timeCharter, string placeOfDelivery,
        string placeOfRedelivery, DateTime dateOfDelivery, DateTime? dateOfReDelivery, int durationOfContractInDays, decimal dailyRate, CancellationToken cancellationToken)
    {
        // The vessel is checked first, so when both ids are unknown the vessel error is reported.
        // Only these two ids are checked; the other values are copied as given.
        if (!await _unitOfWork.Vessels.AnyAsync(v => v.Id == vesselId, cancellationToken))
            return Result.Failure($"No vessel has Id {vesselId}.");
        if (!await _unitOfWork.Companies.AnyAsync(c => c.Id == companyId, cancellationToken))
            return Result.Failure($"No company has Id {companyId}.");

        transaction.InvoiceNumber = invoiceNumber;
        transaction.VesselId = vesselId;
        transaction.CompanyId = companyId;
        transaction.TimeCharter = timeCharter;
        transaction.PlaceOfDelivery = placeOfDelivery;
        transaction.PlaceOfRedelivery = placeOfRedelivery;
        transaction.DateOfDelivery = dateOfDelivery;
        transaction.DateOfReDelivery = dateOfReDelivery;
        transaction.DurationOfContractInDays = durationOfContractInDays;
        transaction.DailyRate = dailyRate;
        return Result.Success();
    }
}
