/*
 * Downloads product-related data as a fixed sequence of steps, each run through ExecuteAsync from
 * BaseSyncModule. The order is attributes, manufacturers, four grouped-product sources, four
 * simple-product sources, product attributes, then product parts. Each step reports a progress
 * message and gives ExecuteAsync a lambda that forwards the request and token ExecuteAsync
 * supplies to one IProductService method, together with the descriptor's Token and Domain. Each
 * step also passes two values that the NeedRequestDataSeparately and ParticipateInInternalSync
 * extensions derive from its endpoint path. Every step is awaited before the next starts, and each
 * receives the same cancellation token.
 */
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Domain.Models.Products;
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Extensions;
using Sydabex.Mobile.Synchronization.Services.Queuing;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Sync.Models.Responses.Products;
using System;
using System.Threading;
using System.Threading.Tasks;
using Attribute = Sydabex.Mobile.Synchronization.Domain.Models.Products.Attribute;
using Sydabex.Mobile.Synchronization.Services.SyncModules.Base;

namespace Sydabex.Mobile.Synchronization.Services.SyncModules
{
    /// <summary>
    /// The unit of work and queue manager go to BaseSyncModule; this class keeps only the product
    /// service and supplies the per-step calls.
    /// </summary>
    class ProductModule : BaseSyncModule, ISyncModule
    {
        private readonly IProductService _productService;

        /// <summary>
        /// uow and syncService are passed straight to the base constructor and are not stored here.
        /// </summary>
        public ProductModule(IProductService productService, ISyncUnitOfWork uow, ISynchronizationQueueManager syncService) : base(uow, syncService)
        {
            _productService = productService;
        }

        /// <summary>
        /// Runs twelve steps one after another; an exception in any step stops the method, so the
        /// steps after it are not run in that pass.
        /// </summary>
        public async Task Sync(SyncModuleDescriptor descriptor, Action<string> onSyncing, CancellationToken cancellationToken = default)
        {

            #region Attribute
            // onSyncing is called without a null check, so a caller must always pass a delegate;
            // each message is sent just before its step starts.
            onSyncing("Downloading Attributes...");

            // The lambda captures descriptor from Sync's parameters, while request and token come
            // from ExecuteAsync on each call it makes.
            await ExecuteAsync<Attribute, AttributeResponse>(descriptor, async (request, token) =>
            {
                // The token used here is the one ExecuteAsync hands in, not the cancellationToken
                // parameter directly.
                return await _productService.GetAttributesAsync(request, descriptor.Token, descriptor.Domain, token);
            }, "api/sync/Attributes".NeedRequestDataSeparately(), "api/sync/Attributes".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            #endregion Attribute
            
            #region Manufacturer
            // Like attributes and product attributes, this step passes no name argument, because
            // it is the only step with the Manufacturer type.
            onSyncing("Downloading Manufacturers...");

            await ExecuteAsync<Manufacturer, ManufacturerResponse>(descriptor, async (request, token) =>
            {
                return await _productService.GetManufacturersAsync(request, descriptor.Token, descriptor.Domain, token);
            }, "api/sync/Manufacturers".NeedRequestDataSeparately(), "api/sync/Manufacturers".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            #endregion Manufacturer

            #region Product (Group Products)
            onSyncing("Downloading Grouped Products...");

            // Grouped, Sydabex, client and standard products all map to the same Product entity,
            // so the name passed last is what keeps their batches apart in the queue.
            await ExecuteAsync<Product,ProductResponse>(descriptor, async (request, token) =>
            {
                return await _productService.GetGroupedProductsAsync(request, descriptor.Token, descriptor.Domain, token);
            }, "api/sync/GroupedProducts".NeedRequestDataSeparately(), "api/sync/GroupedProducts".ParticipateInInternalSync(), "GroupedProduct", cancellationToken: cancellationToken);


            #region Sydabex Product (Group Products)

            // The Sydabex, client and standard grouped steps reuse the Product and ProductResponse
            // types and differ only in service method, endpoint path and name.
            onSyncing("Downloading Sydabex Grouped Products...");

            await ExecuteAsync<Product, ProductResponse>(descriptor, async (request, token) =>
            {
                return await _productService.GetSydabexGroupedProductsAsync(request, descriptor.Token, descriptor.Domain, token);
            }, "api/sync/SydabexGroupedProducts".NeedRequestDataSeparately(), "api/sync/SydabexGroupedProducts".ParticipateInInternalSync(), "SydabexGroupedProduct", cancellationToken: cancellationToken);
            #endregion

            #region Client Product (Group Products)
            onSyncing("Downloading Client Grouped Products...");

            await ExecuteAsync<Product, ProductResponse>(descriptor, async (request, token) =>
            {
                return await _productService.GetClientGroupedProductsAsync(request, descriptor.Token, descriptor.Domain, token);
            }, "api/sync/ClientGroupedProducts".NeedRequestDataSeparately(), "api/sync/ClientGroupedProducts".ParticipateInInternalSync(), "ClientGroupedProduct", cancellationToken: cancellationToken);
            #endregion

            #region Standard Product (Group Products)

            onSyncing("Downloading Standard Grouped Products...");

            await ExecuteAsync<Product, ProductResponse>(descriptor, async (request, token) =>
            {
                return await _productService.GetStandardGroupedProductsAsync(request, descriptor.Token, descriptor.Domain, token);
            }, "api/sync/StandardGroupedProducts".NeedRequestDataSeparately(), "api/sync/StandardGroupedProducts".ParticipateInInternalSync(), "StandardGroupedProduct", cancellationToken: cancellationToken);
            #endregion


            #endregion


            #region Product (Simple Product)
            // "SimpleProduct" differs from "GroupedProduct", so the plain simple and grouped
            // batches stay apart even though both use the Product type.
            onSyncing("Downloading Products...");

            await ExecuteAsync<Product, ProductResponse>(descriptor, async (request, token) =>
            {
                return await _productService.GetProductsAsync(request, descriptor.Token, descriptor.Domain, token);
            }, "api/sync/Products".NeedRequestDataSeparately(), "api/sync/Products".ParticipateInInternalSync(), "SimpleProduct", cancellationToken: cancellationToken);

            #region Sydabex Product (Simple Product)
            onSyncing("Downloading Sydabex Products...");

            // The Sydabex, client and standard simple-product steps follow the same pattern as
            // the grouped ones, each with a distinct name.
            await ExecuteAsync<Product, ProductResponse>(descriptor, async (request, token) =>
            {
                return await _productService.GetSydabexProductsAsync(request, descriptor.Token, descriptor.Domain, token);
            }, "api/sync/SydabexProducts".NeedRequestDataSeparately(), "api/sync/SydabexProducts".ParticipateInInternalSync(), "SydabexSimpleProduct", cancellationToken: cancellationToken);
            #endregion

            #region Client Product (Simple Product)
            onSyncing("Downloading ClientProducts...");

            await ExecuteAsync<Product, ProductResponse>(descriptor, async (request, token) =>
            {
                return await _productService.GetClientProductsAsync(request, descriptor.Token, descriptor.Domain, token);
            }, "api/sync/ClientProducts".NeedRequestDataSeparately(), "api/sync/ClientProducts".ParticipateInInternalSync(), "ClientSimpleProduct", cancellationToken: cancellationToken);

            #endregion

            #region Standard Product (Simple Product)
            onSyncing("Downloading Standard Products...");

            // This is the last of the eight Product steps; all eight names differ, and a new
            // Product source needs a new name as well.
            await ExecuteAsync<Product, ProductResponse>(descriptor, async (request, token) =>
            {
                return await _productService.GetStandardProductsAsync(request, descriptor.Token, descriptor.Domain, token);
            }, "api/sync/StandardProducts".NeedRequestDataSeparately(), "api/sync/StandardProducts".ParticipateInInternalSync(), "StandardSimpleProduct", cancellationToken: cancellationToken);

            #endregion

            #endregion
            #region Product Attribute
            // Product attributes are requested only after every product step has finished, which
            // keeps them after the products in the sequence.
            onSyncing("Downloading Product Attributes...");

            await ExecuteAsync<ProductAttribute, ProductAttributeResponse>(descriptor, async (request, token) =>
            {
                return await _productService.GetProductAttributesAsync(request, descriptor.Token, descriptor.Domain, token);
            }, "api/sync/ProductAttributes".NeedRequestDataSeparately(), "api/sync/ProductAttributes".ParticipateInInternalSync(), cancellationToken: cancellationToken);

            #endregion Product Attribute

            #region Product Part
            onSyncing("Downloading Product Parts...");

            // This step passes the name "ProductPart" even though no other step uses the
            // ProductPart type.
            await ExecuteAsync<ProductPart, ProductPartResponse>(descriptor, async (request, token) =>
            {
                return await _productService.GetProductPartsAsync(request, descriptor.Token, descriptor.Domain, token);
            }, "api/sync/ProductParts".NeedRequestDataSeparately(), "api/sync/ProductParts".ParticipateInInternalSync(), "ProductPart", cancellationToken: cancellationToken);
            #endregion 

        }
    }
}
