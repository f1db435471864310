namespace Sydabex.Data.Migrations
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;

    [DbContext(typeof(Sydabex.Data.Persistence.Context.DatabaseContext))]
    [Migration("20210916081311_ServiceProvider_Added")]
    public partial class ServiceProvider_Added : Migration
    {
        /// <summary>
        /// EF Core discovers and instantiates migrations by these attributes, so a public
        /// parameterless constructor must stay available.
        /// </summary>
        public ServiceProvider_Added()
        {
        }
    }
}
