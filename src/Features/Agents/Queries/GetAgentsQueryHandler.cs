/*
 * Answers an agent list request by handing the call to AgentService.GetAllAsync. The service's
 * Result comes back unchanged, so its errors reach the caller as they are.
 */
using Application.Common.Abstractions.Messaging;
using Domain.Common.Abstractions;
using Domain.Features.Agents;

namespace Application.Features.Agents.Queries;
/// <summary>
/// Has no members; it only ties the request to a List&lt;Agent&gt; response.
/// </summary>
public sealed record GetAgentsQuery() : IQuery<List<Agent>>;
internal sealed class GetAgentsQueryHandler : IQueryHandler<GetAgentsQuery, List<Agent>>
{
    private readonly AgentService _agentService;

    public GetAgentsQueryHandler(AgentService agentService)
    {
        _agentService = agentService;
    }

    public async ValueTask<Result<List<Agent>>> HandleAsync(GetAgentsQuery query, CancellationToken cancellationToken)
        => await _agentService.GetAllAsync(cancellationToken);
}
