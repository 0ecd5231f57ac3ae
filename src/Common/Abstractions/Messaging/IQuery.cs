namespace Application.Common.Abstractions.Messaging;

/// <summary>
/// Marks a query that returns TResponse.
/// </summary>
public interface IQuery<TResponse>;
