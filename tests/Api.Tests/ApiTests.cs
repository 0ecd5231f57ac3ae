/*
 * Tests the HTTP routes end to end through WebApplicationFactory, sending JSON and checking status
 * codes, answers and, through Use, the rows stored in SQLite. Because every instance has a fresh
 * file, keys start from 1, so ids 1 and 2 name seeded rows and 9 names a missing one. Transactions
 * get id 1 when first added. Use opens its own scope, so it reads what the requests committed
 * rather than a request's tracker.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Api.Data;
using Domain.Features.Agents;
using Domain.Features.Companies;
using Domain.Features.Ports;
using Domain.Features.VesselTypes;
using Domain.Features.Vessels;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;

namespace Api.Tests;

/// <summary>
/// Each test starts the program on a new SQLite file holding two agents, companies, ports and vessels.
/// </summary>
public sealed class ApiTests : IDisposable
{
    /// <summary>
    /// A random file name in the temp folder keeps tests from sharing a database even when they run
    /// in parallel.
    /// </summary>
    private readonly string _path = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.db");
    private readonly WebApplicationFactory<Program> _factory;
    private readonly HttpClient _client;

    public ApiTests()
    {
        // Overriding the Database connection string sends Program's AddDbContext to this test's
        // file instead of the configured one.
        _factory = new WebApplicationFactory<Program>()
            .WithWebHostBuilder(builder => builder.UseSetting("ConnectionStrings:Database", $"Data Source={_path}"));
        // Creating the client starts the host, which runs Program's EnsureCreated, so the tables
        // and the seeded setting exist before the rows below are added.
        _client = _factory.CreateClient();
        Use(db =>
        {
            // On a fresh file these get ids 1 and 2 per table, and the single vessel type gets id
            // 1, which is what both vessels refer to.
            db.AddRange(new Agent { Name = "Atlas" }, new Agent { Name = "Harbor" }, new Company { Name = "Nordic Lines" },
                new Company { Name = "Blue Sea" }, new Port { Name = "Rotterdam" }, new Port { Name = "Piraeus" },
                new VesselType { Name = "Bulk carrier" }, new Vessel { Name = "Sea Star", VesselTypeId = 1 },
                new Vessel { Name = "Ocean Pearl", VesselTypeId = 1 });
            db.SaveChanges();
        });
    }

    public void Dispose()
    {
        _factory.Dispose();
        // Pooled SQLite connections can keep the file open after the host stops, which would make
        // the delete fail.
        SqliteConnection.ClearAllPools();
        File.Delete(_path);
    }

    private void Use(Action<ApplicationDbContext> action)
    {
        using var scope = _factory.Services.CreateScope();
        action(scope.ServiceProvider.GetRequiredService<ApplicationDbContext>());
    }

    private async Task<JsonElement> GetAsync(string route)
    {
        var response = await _client.GetAsync(route);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return await response.Content.ReadFromJsonAsync<JsonElement>();
    }

    /// <summary>
    /// Formats today plus an offset as a date with no time, so Day(-1) is yesterday at midnight
    /// once bound to DateTime.
    /// </summary>
    private static string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");

    /// <summary>
    /// One body serves both POST and PUT. The default id 1 matches the first added transaction, and
    /// createdBy 1 and modifiedBy 2 let the update test tell the two fields apart.
    /// </summary>
    private static object Transaction(int vesselId, int companyId, string invoiceNumber = "INV-1", int id = 1, decimal dailyRate = 12000m) => new
    {
        id, invoiceNumber, vesselId, companyId, timeCharter = "TC", placeOfDelivery = "Rotterdam", placeOfRedelivery = "Piraeus",
        dateOfDelivery = Day(0), durationOfContractInDays = 30, dailyRate, createdBy = 1, modifiedBy = 2
    };

    [Theory]
    [InlineData("/agents")]
    [InlineData("/companies")]
    [InlineData("/ports")]
    public async Task ReferenceListsAnswerEveryRow(string route)
        => Assert.Equal(2, (await GetAsync(route)).GetArrayLength());

    [Fact]
    public async Task AddedRatesAreListedNewestFirstAndTheLatestNotInTheFutureIsCurrent()
    {
        // Rates for a week ago, yesterday and tomorrow are posted out of list order, so the order
        // checked below comes from the service's sort.
        foreach (var (day, rate) in new[] { (-7, 1.05m), (-1, 1.10m), (1, 1.20m) })
            Assert.Equal(HttpStatusCode.OK, (await _client.PostAsJsonAsync("/exchange-rates", new { valueDate = Day(day), rate })).StatusCode);

        var rates = (await GetAsync("/exchange-rates")).EnumerateArray().Select(r => r.GetProperty("rate").GetDecimal());
        Assert.Equal([1.20m, 1.10m, 1.05m], rates);
        // Tomorrow's 1.20 is later but in the future, so yesterday's 1.10 is current.
        Assert.Equal(1.10m, (await GetAsync("/exchange-rates/current")).GetProperty("rate").GetDecimal());
    }

    [Fact]
    public async Task NoRateNotAfterTodayAnswersAnError()
    {
        // Both an empty table and a table holding only a future rate must give 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await _client.GetAsync("/exchange-rates/current")).StatusCode);
        await _client.PostAsJsonAsync("/exchange-rates", new { valueDate = Day(1), rate = 1.2m });
        Assert.Equal(HttpStatusCode.BadRequest, (await _client.GetAsync("/exchange-rates/current")).StatusCode);
    }

    [Fact]
    public async Task SecondRateForOneValueDateIsRefused()
    {
        await _client.PostAsJsonAsync("/exchange-rates", new { valueDate = Day(0), rate = 1.1m });
        // The same date with a time of 10:00 still collides, since the duplicate check compares
        // calendar days.
        var response = await _client.PostAsJsonAsync("/exchange-rates", new { valueDate = Day(0) + "T10:00:00", rate = 1.2m });

        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Equal(1, (await GetAsync("/exchange-rates")).GetArrayLength());
    }

    [Fact]
    public async Task UpdateReplacesTheRate()
    {
        await _client.PostAsJsonAsync("/exchange-rates", new { valueDate = Day(0), rate = 1.1m });
        // The rate is moved to yesterday; as the only row dated up to today, it is what the
        // current route returns.
        var response = await _client.PutAsJsonAsync("/exchange-rates", new { id = 1, valueDate = Day(-1), rate = 1.3m });

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal(1.3m, (await GetAsync("/exchange-rates/current")).GetProperty("rate").GetDecimal());
    }

    [Fact]
    public async Task UpdateOfUnknownRateOrSettingIsRefusedAndWritesNothing()
    {
        var rate = await _client.PutAsJsonAsync("/exchange-rates", new { id = 9, valueDate = Day(0), rate = 1.3m });
        var setting = await _client.PutAsJsonAsync("/settings", new { id = 9, cabotageFeeInPercentage = 2.5m, dailyRate = 1m });

        Assert.Equal((HttpStatusCode.BadRequest, HttpStatusCode.BadRequest), (rate.StatusCode, setting.StatusCode));
        // Neither refused update may write: no rate row exists, and the single seeded setting
        // still has DailyRate 0.
        Use(db => Assert.Equal((0, 0m), (db.ExchangeRates.Count(), Assert.Single(db.Settings).DailyRate)));
    }

    [Fact]
    public async Task SettingsAreReadAndUpdated()
    {
        // The setting row exists only through the context's seed data, so this also checks that
        // EnsureCreated applied it.
        Assert.Equal(1, (await GetAsync("/settings")).GetProperty("id").GetInt32());
        var response = await _client.PutAsJsonAsync("/settings", new { id = 1, cabotageFeeInPercentage = 2.5m, dailyRate = 12000m });

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal(2.5m, (await GetAsync("/settings")).GetProperty("cabotageFeeInPercentage").GetDecimal());
    }

    [Fact]
    public async Task TransactionIsAddedThenUpdated()
    {
        Assert.Equal(HttpStatusCode.OK, (await _client.PostAsJsonAsync("/transactions", Transaction(1, 1))).StatusCode);
        Use(db => Assert.Equal(12000m, Assert.Single(db.Transactions).DailyRate));
        // The update swaps the vessel, company, invoice and rate; CreatedBy must stay 1 from the
        // add, while ModifiedBy becomes 2.
        Assert.Equal(HttpStatusCode.OK, (await _client.PutAsJsonAsync("/transactions", Transaction(2, 2, "INV-2", dailyRate: 13500m))).StatusCode);

        Use(db =>
        {
            var transaction = Assert.Single(db.Transactions);
            Assert.Equal(("INV-2", 2, 2, 13500m, 1, 2), (transaction.InvoiceNumber, transaction.VesselId, transaction.CompanyId, transaction.DailyRate, transaction.CreatedBy, transaction.ModifiedBy));
        });
    }

    [Theory]
    [InlineData(9, 1)]
    [InlineData(1, 9)]
    public async Task TransactionWithUnknownVesselOrCompanyIsRefused(int vesselId, int companyId)
    {
        Assert.Equal(HttpStatusCode.BadRequest, (await _client.PostAsJsonAsync("/transactions", Transaction(vesselId, companyId))).StatusCode);
        // The refused add never reaches the context, so nothing is stored.
        Use(db => Assert.Empty(db.Transactions));
    }

    [Fact]
    public async Task UpdateOfUnknownTransactionIsRefused()
    {
        await _client.PostAsJsonAsync("/transactions", Transaction(1, 1));
        // Id 9 is not found, so the stored transaction must keep its first invoice number.
        var response = await _client.PutAsJsonAsync("/transactions", Transaction(1, 1, "INV-2", id: 9));

        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Use(db => Assert.Equal("INV-1", Assert.Single(db.Transactions).InvoiceNumber));
    }
}
