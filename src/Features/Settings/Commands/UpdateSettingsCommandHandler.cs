/*
 * Updates the settings record. It builds a Setting from the command's id, cabotage fee percentage
 * and daily rate, then passes it to SettingService.UpdateAsync. It commits through the unit of
 * work only when that call succeeds.
 */
using Application.Common.Abstractions.Data;
using Application.Common.Abstractions.Messaging;
using Domain.Common.Abstractions;
using Domain.Features.Settings;

namespace Application.Features.Settings.Commands;
internal sealed class UpdateSettingsCommandHandler : ICommandHandler<UpdateSettingsCommand>
{
    private readonly SettingService _settingService;
    private readonly IUnitOfWork _unitOfWork;

    public UpdateSettingsCommandHandler(SettingService settingService, IUnitOfWork unitOfWork)
    {
        _settingService = settingService;
        _unitOfWork = unitOfWork;
    }

    public async ValueTask<Result> HandleAsync(UpdateSettingsCommand command, CancellationToken cancellationToken)
    {
        var setting = Setting.Create(command.Id, command.CabotageFeeInPercentage, command.DailyRate);
        var result = await _settingService.UpdateAsync(setting, cancellationToken);
        // A failed update returns the service's Result, and the save is skipped.
        if (result.HasError)
            return result;

        // Nothing is stored until this save.
        await _unitOfWork.SaveChangesAsync(cancellationToken);
        // This is reached only when the service succeeded and the save did not throw.
        return Result.Success();
    }
}
