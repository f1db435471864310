/*
 * Configures the ServiceOrderWorkflow table and caps the length of WorkflowName.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Orders;

public class ServiceOrderWorkflowMap : IEntityTypeConfiguration<ServiceOrderWorkflow>
{
    public void Configure(EntityTypeBuilder<ServiceOrderWorkflow> builder)
    {
        // Table Name
        _ = builder.ToTable("ServiceOrderWorkflow");

        // Limits WorkflowName to 100 characters in the model, which sets the column size in
        // schemas Entity Framework Core generates.
        _ = builder.Property(item => item.WorkflowName).HasMaxLength(100);
        
    }
}
