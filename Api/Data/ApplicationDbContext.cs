/*
 * Exposes one EF Core set per domain entity over a single context, and the same context is the
 * IUnitOfWork that services query and stage changes through. Program registers it scoped, so each
 * request or scope sees one change tracker.
 */
using Application.Common.Abstractions.Data;
using Domain.Features.Agents;
using Domain.Features.Companies;
using Domain.Features.ExchangeRates;
using Domain.Features.Ports;
using Domain.Features.Settings;
using Domain.Features.Transactions;
using Domain.Features.Users;
using Domain.Features.VesselTypes;
using Domain.Features.Vessels;
using Microsoft.EntityFrameworkCore;

namespace Api.Data;

/// <summary>
/// The database behind IUnitOfWork.
/// </summary>
public sealed class ApplicationDbContext : DbContext, IUnitOfWork
{
    /// <summary>
    /// The options carry the provider and connection string, which lets Program choose SQLite and
    /// lets the tests point the context at their own file.
    /// </summary>
    public ApplicationDbContext(DbContextOptions<ApplicationDbContext> options) : base(options)
    {
    }

    public DbSet<VesselType> VesselTypes { get; set; }
    public DbSet<User> Users { get; set; }
    public DbSet<Company> Companies { get; set; }
    public DbSet<Agent> Agents { get; set; }
    public DbSet<Port> Ports { get; set; }
    public DbSet<Vessel> Vessels { get; set; }
    public DbSet<Setting> Settings { get; set; }
    public DbSet<ExchangeRate> ExchangeRates { get; set; }
    public DbSet<Transaction> Transactions { get; set; }

    /// <summary>
    /// Seeds the one setting row that GetSettings and UpdateSettings work on, since no command
    /// creates it.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
        => modelBuilder.Entity<Setting>().HasData(Setting.Create(1, 0m, 0m));
}
