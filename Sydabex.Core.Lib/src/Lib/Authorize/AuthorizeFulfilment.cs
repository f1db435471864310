using System;
using Sydabex.Core.Lib.Authorize.Enums;
using Sydabex.Core.Lib.Authorize.Models;
using Sydabex.Core.Lib.Extensions;

namespace Sydabex.Core.Lib.Authorize
{
    /// <summary>
    /// Decides whether a company may modify an order. The vendor fulfils the order; a client
    /// fulfils it too when its vendor is sponsored (run on the client's account).
    /// </summary>
    public class AuthorizeFulfilment
    {
        private readonly ServiceOrderAuthorizeModel _model;
        private readonly AuthorizeType _type;

        public AuthorizeFulfilment(ServiceOrderAuthorizeModel model, AuthorizeType type)
        {
            _model = model;
            _type = type;
        }

        public bool CanModify(int companyId)
        {
            var isClient = _model.ClientCompanyId == companyId;
            var isFulfilling = _model.VendorCompanyId == companyId || isClient && _model.VendorIsSponsored;

            switch (_type)
            {
                case AuthorizeType.Modification:
                    return (isClient || isFulfilling) && !_model.OrderStatus.IsFinal();
                case AuthorizeType.SERVICE_ORDER:
                    return isFulfilling && !_model.OrderStatus.IsFinal();
                case AuthorizeType.CodeBehind:
                    return isFulfilling;
                default:
                    throw new ArgumentOutOfRangeException(nameof(_type), _type, null);
            }
        }
    }
}
