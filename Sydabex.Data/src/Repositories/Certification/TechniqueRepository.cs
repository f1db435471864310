/*
 * Serves Technique entities through the generic Repository base and adds no queries of its own.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Certification;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Repositories.Certification
{
	internal class TechniqueRepository : Repository<Technique>, ITechniqueRepository
	{
		/// <summary>
		/// Only forwards the context to the base constructor.
		/// </summary>
		public TechniqueRepository(DatabaseContext context) : base(context)
		{
		}
	}
}
