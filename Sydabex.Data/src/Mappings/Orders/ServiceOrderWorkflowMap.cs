/*
 * Maps ServiceOrderWorkflow to its table with a generated key, a length limit on the name and a
 * cascading link to its company.
 */
using Sydabex.Entities.Orders;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Data.Mappings.Orders
{
    public class ServiceOrderWorkflowMap : IEntityTypeConfiguration<ServiceOrderWorkflow>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderWorkflow> builder)
        {
            builder.ToTable("ServiceOrderWorkflow");
            builder.HasKey(g => g.Id);

            //Configura o Id com auto-incremento
            builder.Property(g => g.Id).ValueGeneratedOnAdd();

            // The name column is sized for at most 100 characters.
            builder.Property(item => item.WorkflowName).HasMaxLength(100);

            // Deleting a company deletes all of its workflows. The company type has no collection
            // pointing back to them.
            builder.HasOne(g => g.Company)
                .WithMany()
                .HasForeignKey(g => g.CompanyId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
