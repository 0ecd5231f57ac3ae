/*
 * Returns the company list from CompanyService.GetAllAsync unchanged. The handler implements the
 * parameterless contract, so HandleAsync takes only a cancellation token. GetCompaniesQuery
 * declares the same List<Company> response.
 */
using Application.Common.Abstractions.Messaging;
using Domain.Common.Abstractions;
using Domain.Features.Companies;

namespace Application.Features.Companies.Queries;
public sealed record GetCompaniesQuery() : IQuery<List<Company>>;
public sealed class GetCompaniesQueryHandler : IQueryHandler<List<Company>>
{
    private readonly CompanyService _companyService;

    public GetCompaniesQueryHandler(CompanyService companyService)
    {
        _companyService = companyService;
    }

    public async ValueTask<Result<List<Company>>> HandleAsync(CancellationToken cancellationToken)
        => await _companyService.GetAllAsync(cancellationToken);
}
