/*
 * Loads every port row through IUnitOfWork and wraps the list as a success, so an empty table
 * gives an empty list rather than a failed Result.
 */
using Application.Common.Abstractions.Data;
using Domain.Common.Abstractions;
using Domain.Features.Ports;
using Microsoft.EntityFrameworkCore;

namespace Application.Features.Ports;

public sealed class PortService
{
    private readonly IUnitOfWork _unitOfWork;

    public PortService(IUnitOfWork unitOfWork)
    {
        _unitOfWork = unitOfWork;
    }

    public async Task<Result<List<Port>>> GetAllAsync(CancellationToken cancellationToken)
        => Result<List<Port>>.Success(await _unitOfWork.Ports.ToListAsync(cancellationToken));
}
