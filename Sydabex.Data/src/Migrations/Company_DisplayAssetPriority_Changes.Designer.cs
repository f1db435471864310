using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200512124354_Company_DisplayAssetPriority_Changes")]
    public partial class Company_DisplayAssetPriority_Changes : Migration
    {
        public Company_DisplayAssetPriority_Changes()
        {
        }
    }
}
