using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200421121403_ServiceMeasurement_ReadingEntryMath")]
    public partial class ServiceMeasurement_ReadingEntryMath : Migration
    {
    }
}
