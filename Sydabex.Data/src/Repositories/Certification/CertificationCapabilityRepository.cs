/*
 * Exposes CertificationCapability entities through the generic Repository base and adds no queries
 * of its own.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Certification;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Repositories.Certification
{
	internal class CertificationCapabilityRepository : Repository<CertificationCapability>, ICertificationCapabilityRepository
	{
		/// <summary>
		/// Passes the context straight to the base constructor; no other setup is done here.
		/// </summary>
		public CertificationCapabilityRepository(DatabaseContext context) : base(context)
		{
		}
	}
}
