namespace Application.Common.Abstractions.Messaging;

/// <summary>
/// Marks a command whose handler returns only success or failure.
/// </summary>
public interface ICommand;

/// <summary>
/// Marks a command whose success carries a TResponse value.
/// </summary>
public interface ICommand<TResponse>;
