/*
 * Loads every company row through IUnitOfWork and wraps the list as a success, so an empty table
 * gives an empty list rather than a failed Result.
 */
using Application.Common.Abstractions.Data;
using Domain.Common.Abstractions;
using Domain.Features.Companies;
using Microsoft.EntityFrameworkCore;

namespace Application.Features.Companies;

public sealed class CompanyService
{
    private readonly IUnitOfWork _unitOfWork;

    public CompanyService(IUnitOfWork unitOfWork)
    {
        _unitOfWork = unitOfWork;
    }

    public async Task<Result<List<Company>>> GetAllAsync(CancellationToken cancellationToken)
        => Result<List<Company>>.Success(await _unitOfWork.Companies.ToListAsync(cancellationToken));
}
