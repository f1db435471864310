/*
 * Base for navigation payloads. GetDataOfType casts the instance to the requested INavigationData
 * type and throws InvalidOperationException, naming both types, when the cast fails.
 */
using System;
using Sydabex.Mobile.NavigationServices;

namespace Sydabex.Mobile.Mvvm.NavigationModels.Base
{
    public abstract class BaseNavigationData : INavigationData
    {
        public TData GetDataOfType<TData>() where TData : class, INavigationData
        {
            if (this is TData typedModel)
                return typedModel;

            throw new InvalidOperationException($"The model of type {GetType().FullName} cannot be converted to requested type {typeof(TData).FullName}");
        }
    }
}
