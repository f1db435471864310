#pragma warning disable 1591

namespace Sydabex.Data.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Sydabex.Data.Persistence.Context.DatabaseContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20200902074127_ServiceGroup_Charge_Part_Report_Request_Added")]
    public partial class ServiceGroup_Charge_Part_Report_Request_Added : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}

#pragma warning restore 1591
