/*
 * Contracts for asynchronous command handlers. One returns a bare Result. The other returns a
 * Result carrying the response type that the command declares.
 */
using Domain.Common.Abstractions;

namespace Application.Common.Abstractions.Messaging;

public interface ICommandHandler<in TCommand>
    where TCommand : ICommand
{
    ValueTask<Result> HandleAsync(TCommand command, CancellationToken cancellationToken);
}

public interface ICommandHandler<in TCommand, TResponse>
    where TCommand : ICommand<TResponse>
{
    ValueTask<Result<TResponse>> HandleAsync(TCommand command, CancellationToken cancellationToken);
}
