/*
 * Gives access to Certification entities through the generic Repository base and declares no extra
 * members.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Certification;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Repositories.Certification
{
	/// <summary>
	/// The entity type is namespace-qualified because, inside this namespace, the bare name
	/// Certification resolves to the namespace itself.
	/// </summary>
	internal class CertificationRepository : Repository<Entities.Companies.Certification>, ICertificationRepository
	{
		public CertificationRepository(DatabaseContext context) : base(context)
		{
		}

		
	}
}
