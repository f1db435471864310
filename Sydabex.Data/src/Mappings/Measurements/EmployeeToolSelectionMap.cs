/*
 * Maps the EmployeeToolSelection entity to its table when EF Core builds the model. It sets the
 * generated key, two indexes and four relationships, and their delete rules decide whether a
 * selection row is removed or only loses a link when a related row is deleted.
 */
using Sydabex.Entities.Measurements;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Data.Mappings.Measurements
{
    public class EmployeeToolSelectionMap : IEntityTypeConfiguration<EmployeeToolSelection>
    {
        public void Configure(EntityTypeBuilder<EmployeeToolSelection> builder)
        {
            builder.ToTable("EmployeeToolSelection");
            builder.HasKey(item => item.Id);

            //Configura o Id com auto-incremento
            builder.Property(item => item.Id).ValueGeneratedOnAdd();

            // The four columns are unique together, so a given tool, employee and parameter can
            // appear at most twice: once with IsPrimaryTool true and once with it false.
            builder.HasIndex(item => new { item.ToolId, item.EmployeeId, item.ParameterId, item.IsPrimaryTool }).IsUnique();

            builder.HasIndex(item => item.SelectionScope);


            // Deleting the employee or the tool deletes the selection. Deleting the parameter or
            // the service order keeps the selection and sets that key to null.
            builder.HasOne(soi => soi.Employee)
               .WithMany()
               .HasForeignKey(soi => soi.EmployeeId)
               .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(soi => soi.Parameter)
                .WithMany()
                .HasForeignKey(soi => soi.ParameterId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(soi => soi.Tool)
                .WithMany()
                .HasForeignKey(soi => soi.ToolId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(soi => soi.ServiceOrder)
                .WithMany()
                .HasForeignKey(soi => soi.ServiceOrderId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
