/*
 * Defines a settings query that takes no parameters, and its handler, which returns whatever
 * SettingService.GetAsync yields and passes the cancellation token through.
 */
using System.Threading;
using System.Threading.Tasks;
using Application.Common.Abstractions.Messaging;
using Domain.Common.Abstractions;
using Domain.Features.Settings;

namespace Application.Features.Settings.Queries
{
    public sealed record GetSettingsQuery : IQuery<Setting>;

    public sealed class GetSettingsQueryHandler : IQueryHandler<Setting>
    {
        private readonly SettingService _settingService;
        
        public GetSettingsQueryHandler(SettingService settingService)
        {
            _settingService = settingService;
        }
        
        /// <summary>
        /// There is no try/catch or logging here, so any exception from the service reaches the
        /// caller.
        /// </summary>
        public async ValueTask<Result<Setting>> HandleAsync(CancellationToken cancellationToken) => await _settingService.GetAsync(cancellationToken);
    }
}
