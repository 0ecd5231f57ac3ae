/*
 * Query handler contracts. One takes no query object and needs only the response type. The other
 * receives a typed query whose response type must match.
 */
using Domain.Common.Abstractions;

namespace Application.Common.Abstractions.Messaging;
public interface IQueryHandler<TResponse>
{
    ValueTask<Result<TResponse>> HandleAsync(CancellationToken cancellationToken);
}

public interface IQueryHandler<in TQuery, TResponse>
        where TQuery : IQuery<TResponse>
{
    ValueTask<Result<TResponse>> HandleAsync(TQuery query, CancellationToken cancellationToken);
}
