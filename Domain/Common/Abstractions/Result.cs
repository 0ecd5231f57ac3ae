namespace Domain.Common.Abstractions;

/// <summary>
/// The outcome of an operation: success, or failure with an error message.
/// </summary>
public class Result
{
    protected Result(string error)
    {
        Error = error;
    }

    /// <summary>
    /// The result for an error that nobody foresaw.
    /// </summary>
    public static Result Unknown { get; } = Failure("An unexpected error occurred.");

    public string Error { get; }
    public bool HasError => Error is not null;
    public bool IsSuccess => !HasError;

    public static Result Success() => new(null);
    public static Result Failure(string error) => new(error);
}

/// <summary>
/// A Result whose success carries a value.
/// </summary>
public class Result<TValue> : Result
{
    private Result(TValue value, string error) : base(error)
    {
        Value = value;
    }

    public TValue Value { get; }

    public static Result<TValue> Success(TValue value) => new(value, null);
    public static new Result<TValue> Failure(string error) => new(default, error);
}
