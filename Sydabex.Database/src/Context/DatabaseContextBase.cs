/*
 * Builds an EF Core model by scanning the assembly that holds TDatabaseContext. Every type whose
 * namespace contains ModelsLocationNamespace and implements IEntityTypeConfiguration<> is created
 * and applied. IQueryView types from the query namespaces, plus AdditionalQueryTypes, are then
 * added as keyless entities. SetupCustomMappings runs next, and all keyless entities are then
 * given no table. Guid properties are stored as byte arrays. Dispose closes the shared connection
 * before the context itself.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Database.Interfaces;

namespace Sydabex.Database.Context
{
    /// <summary>
    /// DatabaseContextBase
    /// </summary>
    public abstract class DatabaseContextBase<TDatabaseContext> : DbContext, IDatabaseContext where TDatabaseContext : DbContext
    {
        private bool _isDisposed;

        /// <summary>
        /// Required: OnModelCreating throws if a subclass leaves this null or whitespace.
        /// </summary>
        protected virtual string ModelsLocationNamespace { get; }

        protected virtual List<string> QueryModelsLocationNamespaces { get; }

        protected virtual List<Type> AdditionalQueryTypes()
        {
            return new List<Type>();
        }

        protected virtual void SetupCustomMappings(ModelBuilder modelBuilder)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            if (string.IsNullOrWhiteSpace(ModelsLocationNamespace))
            {
                throw new ArgumentException($"{nameof(ModelsLocationNamespace)} should be provided");
            }

            // The match is a substring test, so "Models" also picks up "App.Models.Reports" and
            // "App.OtherModels". Each matching type must be concrete and have a parameterless
            // constructor, or CreateInstance throws.
            var typesToRegisterModels = Assembly.GetAssembly(typeof(TDatabaseContext))
                .GetTypes()
                .Where(type => !string.IsNullOrEmpty(type.Namespace))
                .Where(type=>type.Namespace.Contains(ModelsLocationNamespace))
                .Where(type=>type.GetInterfaces().Where(ifc=>ifc.IsGenericType).Any(ifc=>ifc.GetGenericTypeDefinition() == typeof(IEntityTypeConfiguration<>))).ToList();

            foreach (var type in typesToRegisterModels)
            {
                var entityTypeConfiguration = Activator.CreateInstance(type);
                // Casting to dynamic lets the runtime choose ApplyConfiguration<TEntity> from the
                // instance's real IEntityTypeConfiguration<TEntity>, which is only known here as
                // object.
                modelBuilder.ApplyConfiguration((dynamic)entityTypeConfiguration);
            }

            //Register query types
            if (QueryModelsLocationNamespaces.IsAny())
            {
                // Same substring namespace test as above, but a type qualifies if any listed
                // namespace matches.
                var reportTypes = Assembly.GetAssembly(typeof(TDatabaseContext))
                    .GetTypes()
                    .Where(type => !string.IsNullOrEmpty(type.Namespace))
                    .Where(type => QueryModelsLocationNamespaces.Any(queryNamespace => type.Namespace.Contains(queryNamespace)))
                    .Where(type => typeof(IQueryView).IsAssignableFrom(type));

                foreach (var reportType in reportTypes)
                {
                    modelBuilder.Entity(reportType).HasNoKey();
                }
            }
            // These run whether or not any query namespaces are configured.
            foreach (var additionalQueryType in AdditionalQueryTypes())
            {
                modelBuilder.Entity(additionalQueryType).HasNoKey();
            }

            // Runs after the keyless registrations so overrides can adjust them, and before the
            // table pass so keyless entities added here lose their table too.
            SetupCustomMappings(modelBuilder);

            // Query views are read with raw SQL only, so (as query types were) they map to no table.
            foreach (var queryType in modelBuilder.Model.GetEntityTypes().Where(item => item.IsKeyless).ToList())
            {
                // The list is taken before the loop because reconfiguring entity types while
                // enumerating the model could change it.
                modelBuilder.Entity(queryType.ClrType).ToTable((string)null);
            }

            base.OnModelCreating(modelBuilder);
        }

        protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
        {
            // Guids are stored as their 16 bytes, which is how the Dapper queries read and write them.
            configurationBuilder.Properties<Guid>().HaveConversion<byte[]>();
        }

        public DbConnection Connection => this.Database.GetDbConnection();

        public override void Dispose()
        {
            // Makes repeat calls no-ops, so the connection is not disposed twice.
            if (_isDisposed)
            {
                return;
            }
            // Uses the connection from Database.GetDbConnection, which callers may also use
            // directly through Connection.
            Connection.Dispose();
            base.Dispose();

            _isDisposed = true;
        }
    }
}
