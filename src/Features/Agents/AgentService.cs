/*
 * Loads every agent row through IUnitOfWork and wraps the list as a success, so an empty table
 * gives an empty list rather than a failed Result.
 */
using Application.Common.Abstractions.Data;
using Domain.Common.Abstractions;
using Domain.Features.Agents;
using Microsoft.EntityFrameworkCore;

namespace Application.Features.Agents;

public sealed class AgentService
{
    private readonly IUnitOfWork _unitOfWork;

    public AgentService(IUnitOfWork unitOfWork)
    {
        _unitOfWork = unitOfWork;
    }

    public async Task<Result<List<Agent>>> GetAllAsync(CancellationToken cancellationToken)
        => Result<List<Agent>>.Success(await _unitOfWork.Agents.ToListAsync(cancellationToken));
}
