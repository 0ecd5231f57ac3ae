/*
 * Gives handlers EF Core DbSets for nine entity types and one asynchronous save. Reads and edits
 * go through the sets. Changes made through them wait until SaveChangesAsync runs.
 */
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

namespace Application.Common.Abstractions.Data;
public interface IUnitOfWork
{
    DbSet<VesselType> VesselTypes { get; set; }
    DbSet<User> Users { get; set; }
    DbSet<Company> Companies { get; set; }
    DbSet<Agent> Agents { get; set; }
    DbSet<Port> Ports { get; set; }
    DbSet<Vessel> Vessels { get; set; }
    DbSet<Setting> Settings { get; set; }
    DbSet<ExchangeRate> ExchangeRates { get; set; }
    DbSet<Transaction> Transactions { get; set; }

    /// <summary>
    /// Each write handler calls this only after its service call succeeds. The int it returns is
    /// ignored in those callers.
    /// </summary>
    Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
}
