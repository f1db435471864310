using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Sydabex.Data.Migrations
{
    partial class DatabaseContextModelSnapshot : ModelSnapshot
    {
    }
}
