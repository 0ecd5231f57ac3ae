/*
 * Hosts the HTTP API: it wires the SQLite context and the application layer into dependency
 * injection, creates the schema once at startup, and maps each route to a query or command
 * handler. Each handler returns a Result, and the two local reply functions turn it into a status
 * code. GET routes answer data, while POST and PUT routes answer only success or an error.
 */
using Api.Data;
using Application;
using Application.Common.Abstractions.Data;
using Application.Common.Abstractions.Messaging;
using Application.Features.Agents.Queries;
using Application.Features.ExchangeRates.Commands;
using Application.Features.ExchangeRates.Queries;
using Application.Features.Settings.Commands;
using Application.Features.Transactions.Commands;
using Domain.Common.Abstractions;
using Domain.Features.Agents;
using Domain.Features.Companies;
using Domain.Features.ExchangeRates;
using Domain.Features.Ports;
using Domain.Features.Settings;
using Microsoft.EntityFrameworkCore;

var builder = WebApplication.CreateBuilder(args);
// The connection string named Database decides the SQLite file, and the tests override this
// setting to give each run its own file.
builder.Services.AddDbContext<ApplicationDbContext>(options => options.UseSqlite(builder.Configuration.GetConnectionString("Database")));
// IUnitOfWork resolves to the scoped context itself rather than a new one, so within a request the
// services and any direct context use share one change tracker.
builder.Services.AddScoped<IUnitOfWork>(provider => provider.GetRequiredService<ApplicationDbContext>());
builder.Services.AddApplication();

var app = builder.Build();
// The context is registered scoped, so it is taken from a short-lived scope. EnsureCreated builds
// the tables and the seeded setting row only when the database does not exist yet.
using (var scope = app.Services.CreateScope())
    scope.ServiceProvider.GetRequiredService<ApplicationDbContext>().Database.EnsureCreated();

// Minimal API binding takes the handler from dependency injection and the token from the request,
// so an aborted request can cancel the query.
app.MapGet("/agents", async (IQueryHandler<GetAgentsQuery, List<Agent>> handler, CancellationToken cancellationToken)
    => ReplyWithValue(await handler.HandleAsync(new GetAgentsQuery(), cancellationToken)));
// Companies, ports, the current rate and settings use handlers keyed only by their result type, so
// no query object is built.
app.MapGet("/companies", async (IQueryHandler<List<Company>> handler, CancellationToken cancellationToken)
    => ReplyWithValue(await handler.HandleAsync(cancellationToken)));
app.MapGet("/ports", async (IQueryHandler<List<Port>> handler, CancellationToken cancellationToken)
    => ReplyWithValue(await handler.HandleAsync(cancellationToken)));

app.MapGet("/exchange-rates", async (IQueryHandler<GetExchangeRatesQuery, List<ExchangeRate>> handler, CancellationToken cancellationToken)
    => ReplyWithValue(await handler.HandleAsync(new GetExchangeRatesQuery(), cancellationToken)));
app.MapGet("/exchange-rates/current", async (IQueryHandler<ExchangeRate> handler, CancellationToken cancellationToken)
    => ReplyWithValue(await handler.HandleAsync(cancellationToken)));
// The command is bound from the JSON request body, and an error in its Result becomes a 400 answer
// with the message.
app.MapPost("/exchange-rates", async (AddExchangeRateCommand command, ICommandHandler<AddExchangeRateCommand> handler, CancellationToken cancellationToken)
    => Reply(await handler.HandleAsync(command, cancellationToken)));
app.MapPut("/exchange-rates", async (UpdateExchangeRateCommand command, ICommandHandler<UpdateExchangeRateCommand> handler, CancellationToken cancellationToken)
    => Reply(await handler.HandleAsync(command, cancellationToken)));

app.MapGet("/settings", async (IQueryHandler<Setting> handler, CancellationToken cancellationToken)
    => ReplyWithValue(await handler.HandleAsync(cancellationToken)));
app.MapPut("/settings", async (UpdateSettingsCommand command, ICommandHandler<UpdateSettingsCommand> handler, CancellationToken cancellationToken)
    => Reply(await handler.HandleAsync(command, cancellationToken)));

app.MapPost("/transactions", async (AddTransactionCommand command, ICommandHandler<AddTransactionCommand> handler, CancellationToken cancellationToken)
    => Reply(await handler.HandleAsync(command, cancellationToken)));
app.MapPut("/transactions", async (UpdateTransactionCommand command, ICommandHandler<UpdateTransactionCommand> handler, CancellationToken cancellationToken)
    => Reply(await handler.HandleAsync(command, cancellationToken)));

// Run blocks and serves requests until the host stops.
app.Run();

// A Result with an error answers 400 with its text; one without answers 200, with the value of a
// Result<T> as JSON.
static IResult Reply(Result result) => result.HasError ? Results.BadRequest(result.Error) : Results.Ok();

static IResult ReplyWithValue<T>(Result<T> result) => result.HasError ? Results.BadRequest(result.Error) : Results.Ok(result.Value);
