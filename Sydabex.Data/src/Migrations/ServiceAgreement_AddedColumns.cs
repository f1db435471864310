/*
 * Schema migration for DatabaseContext that adds an IsDirty flag and a UniqueId Guid column to
 * both the ServiceAgreementOption and ServiceAgreementItem tables.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20210812135334_ServiceAgreement_AddedColumns")]
    public partial class ServiceAgreement_AddedColumns : Migration
    {
        /// <summary>
        /// Positional arguments run name, table, type, unicode, maxLength, rowVersion, schema,
        /// nullable, defaultValue; every column is declared not nullable, so rows already in a
        /// table take the supplied default.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<bool>("IsDirty", "ServiceAgreementOption", null, null, null, false, null, false, false);
            migrationBuilder.AddColumn<System.Guid>("UniqueId", "ServiceAgreementOption", null, null, null, false, null, false, new System.Guid("00000000-0000-0000-0000-000000000000"));
            // The same pair of columns is repeated for ServiceAgreementItem, so both tables gain
            // the same shape.
            migrationBuilder.AddColumn<bool>("IsDirty", "ServiceAgreementItem", null, null, null, false, null, false, false);
            migrationBuilder.AddColumn<System.Guid>("UniqueId", "ServiceAgreementItem", null, null, null, false, null, false, new System.Guid("00000000-0000-0000-0000-000000000000"));
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
