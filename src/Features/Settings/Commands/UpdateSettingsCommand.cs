/*
 * Carries the id, cabotage fee percentage and daily rate for updating one settings record, as a
 * command.
 */
using Application.Common.Abstractions.Data;
using Application.Common.Abstractions.Messaging;
using Domain.Common.Abstractions;
using Domain.Features.Settings;

namespace Application.Features.Settings.Commands
{
    public sealed record UpdateSettingsCommand(int Id, decimal CabotageFeeInPercentage, decimal DailyRate) : ICommand;
}
