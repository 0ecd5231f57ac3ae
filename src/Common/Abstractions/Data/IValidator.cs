/*
 * Contract for an object that checks itself and reports a Result.
 */
using Domain.Common.Abstractions;

namespace Application.Common.Abstractions.Data;
public interface IValidator
{
    Result Validate();
}
