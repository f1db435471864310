using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

#nullable disable

namespace Sydabex.Data.Migrations;

[DbContext(typeof(DatabaseContext))]
[Migration("20210812135334_ServiceAgreement_AddedColumns")]
public partial class ServiceAgreement_AddedColumns : Migration
{

}
