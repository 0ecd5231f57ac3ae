/*
 * Returns the port list from PortService.GetAllAsync unchanged. The handler implements the
 * parameterless contract, so HandleAsync takes only a cancellation token, while GetPortsQuery
 * declares the same response.
 */
using Application.Common.Abstractions.Messaging;
using Domain.Common.Abstractions;
using Domain.Features.Ports;

namespace Application.Features.Ports.Queries;
public sealed record GetPortsQuery() : IQuery<List<Port>>;
public sealed class GetPortsQueryHandler : IQueryHandler<List<Port>>
{
    private readonly PortService _portService;

    public GetPortsQueryHandler(PortService portService)
    {
        _portService = portService;
    }

    public async ValueTask<Result<List<Port>>> HandleAsync(CancellationToken cancellationToken)
        => await _portService.GetAllAsync(cancellationToken);
}
