using Sydabex.Core.Entity;
using Sydabex.Entities.Sites;

namespace Sydabex.Entities.Levels
{
    /// <summary>
    /// Represents only one site can use a service template entity
    /// </summary>
    public class ServiceTemplateSite : BaseEntity
    {
        /// <summary>
        /// The foreign key to the service goup
        /// </summary>
        public int ServiceGroupId { get; set; }

        /// <summary>
        /// The foreign key to the site
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// The related service group navigation property
        /// </summary>
        public virtual ServiceGroup ServiceGroup { get; set; }

        /// <summary>
        /// The related site navigation property
        /// </summary>
        public virtual Site Site { get; set; }

    }
}
