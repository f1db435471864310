using AutoMapper;

namespace Sydabex.Mobile.Synchronization.Services.Infrastructure
{
    public sealed partial class ObjectMapper
    {
        /// <summary>
        /// Maps device records to the upload messages of the tables added to synchronization
        /// later: the agreement items sent by ServiceAgreementService.
        /// </summary>
        private static void SyncNewEntities(IProfileExpression cfg)
        {
            cfg.CreateMap<Domain.Models.Price.ServiceAgreementItem, Sync.Models.Post.Agreements.ServiceAgreementItem>()
                .ForMember(d => d.Conflicted, mo => mo.Ignore());
        }
    }
}
