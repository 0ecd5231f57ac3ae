/*
 * Reads the setting row and stages changes to it through IUnitOfWork. Reading fails only when the
 * table holds no row at all. Updating fails for an Id that has no stored row.
 */
using Application.Common.Abstractions.Data;
using Domain.Common.Abstractions;
using Domain.Features.Settings;
using Microsoft.EntityFrameworkCore;

namespace Application.Features.Settings;

/// <summary>
/// Reads and changes the setting row; the handlers commit the changes.
/// </summary>
public sealed class SettingService
{
    private readonly IUnitOfWork _unitOfWork;

    public SettingService(IUnitOfWork unitOfWork)
    {
        _unitOfWork = unitOfWork;
    }

    public async Task<Result<Setting>> GetAsync(CancellationToken cancellationToken)
    {
        // No order is applied, so this returns whichever row the query yields first; with only the
        // seeded row, that is Id 1.
        var setting = await _unitOfWork.Settings.FirstOrDefaultAsync(cancellationToken);

        return setting is null
            ? Result<Setting>.Failure("No setting has been stored.")
            : Result<Setting>.Success(setting);
    }

    public async Task<Result> UpdateAsync(Setting setting, CancellationToken cancellationToken)
    {
        // An unknown Id fails before Update stages anything; for Id 9 this gives a 400, and the
        // seeded row keeps DailyRate 0.
        if (!await _unitOfWork.Settings.AnyAsync(s => s.Id == setting.Id, cancellationToken))
            return Result.Failure($"No setting has Id {setting.Id}.");

        _unitOfWork.Settings.Update(setting);
        return Result.Success();
    }
}
