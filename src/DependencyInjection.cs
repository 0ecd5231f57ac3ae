/*
 * Adds the six feature services and one handler per route to dependency injection, all scoped.
 * Within one request they therefore resolve the same IUnitOfWork instance that Program maps to the
 * scoped context. Each handler is registered under the exact interface that the matching route in
 * Program asks for. For example, GET /companies asks for IQueryHandler<List<Company>> and gets
 * GetCompaniesQueryHandler. A route whose interface has no registration here cannot resolve its
 * handler.
 */
using Application.Common.Abstractions.Messaging;
using Application.Features.Agents;
using Application.Features.Agents.Queries;
using Application.Features.Companies;
using Application.Features.Companies.Queries;
using Application.Features.ExchangeRates;
using Application.Features.ExchangeRates.Commands;
using Application.Features.ExchangeRates.Queries;
using Application.Features.Ports;
using Application.Features.Ports.Queries;
using Application.Features.Settings;
using Application.Features.Settings.Commands;
using Application.Features.Settings.Queries;
using Application.Features.Transactions;
using Application.Features.Transactions.Commands;
using Domain.Features.Agents;
using Domain.Features.Companies;
using Domain.Features.ExchangeRates;
using Domain.Features.Ports;
using Domain.Features.Settings;
using Microsoft.Extensions.DependencyInjection;

namespace Application;

/// <summary>
/// Registers the services and the handlers; several handlers are internal, so only this assembly
/// can hand them out.
/// </summary>
public static class DependencyInjection
{
    public static IServiceCollection AddApplication(this IServiceCollection services)
    {
        services.AddScoped<AgentService>();
        services.AddScoped<CompanyService>();
        services.AddScoped<PortService>();
        services.AddScoped<ExchangeRateService>();
        services.AddScoped<SettingService>();
        services.AddScoped<TransactionService>();

        // Agents and exchange-rate lists are keyed by a query type plus the result, while
        // companies, ports, the current rate and settings are keyed by the result type alone; the
        // routes must use the same form.
        services.AddScoped<IQueryHandler<GetAgentsQuery, List<Agent>>, GetAgentsQueryHandler>();
        services.AddScoped<IQueryHandler<List<Company>>, GetCompaniesQueryHandler>();
        services.AddScoped<IQueryHandler<List<Port>>, GetPortsQueryHandler>();
        services.AddScoped<IQueryHandler<GetExchangeRatesQuery, List<ExchangeRate>>, GetExchangeRatesQueryHandler>();
        services.AddScoped<IQueryHandler<ExchangeRate>, GetCurrentExchangeRateQueryHandler>();
        // Command handlers are keyed by the command type alone, since their Result carries no
        // value.
        services.AddScoped<ICommandHandler<AddExchangeRateCommand>, AddExchangeRateCommandHandler>();
        services.AddScoped<ICommandHandler<UpdateExchangeRateCommand>, UpdateExchangeRateCommandHandler>();
        services.AddScoped<IQueryHandler<Setting>, GetSettingsQueryHandler>();
        services.AddScoped<ICommandHandler<UpdateSettingsCommand>, UpdateSettingsCommandHandler>();
        services.AddScoped<ICommandHandler<AddTransactionCommand>, AddTransactionCommandHandler>();
        services.AddScoped<ICommandHandler<UpdateTransactionCommand>, UpdateTransactionCommandHandler>();

        return services;
    }
}
