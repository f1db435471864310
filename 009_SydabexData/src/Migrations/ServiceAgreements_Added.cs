using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Sydabex.Data.Persistence.Context;

    [DbContext(typeof(DatabaseContext))]
    [Migration("20210811143434_ServiceAgreements_Added")]
    public partial class ServiceAgreements_Added : Migration
    {
        /// <summary>
        /// Down is empty, so rolling back this migration leaves any service agreement schema in
        /// place.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
