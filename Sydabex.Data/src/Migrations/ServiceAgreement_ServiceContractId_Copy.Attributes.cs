using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20220607095623_ServiceAgreement_ServiceContractId_Copy")]
    public partial class ServiceAgreement_ServiceContractId_Copy : Migration
    {
    }
}
