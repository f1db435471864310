/*
 * Builds an AuthorizeFulfilment from an order's parties, status and access type; its CanModify
 * then decides per company.
 */
using Sydabex.Core.Lib.Authorize.Enums;
using Sydabex.Core.Lib.Authorize.Models;

namespace Sydabex.Core.Lib.Authorize.Factories
{
    public static class AuthorizeFulfilmentFactory
    {
        public static AuthorizeFulfilment Create(ServiceOrderAuthorizeModel model, AuthorizeType type)
        {
            return new AuthorizeFulfilment(model, type);
        }
    }
}
