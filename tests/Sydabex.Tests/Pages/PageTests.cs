/*
 * Creates, through the navigation service, the page of every concrete BaseViewModel in the app
 * assembly that maps to a Page type. It then checks that the page's BindingContext has exactly
 * that view model type. The host platform and a new App are made current first, so that pages find
 * their platform and resources. Failures are gathered by name, and their exceptions printed, so
 * one run reports every broken page.
 */
using System;
using System.Linq;
using System.Reflection;
using SimpleInjector.Lifestyles;
using Sydabex.Mobile;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using Xamarin.Forms;
using Xunit;

namespace Sydabex.Tests.Pages
{
    public class PageTests
    {
        [Fact]
        public void Every_page_a_view_model_navigates_to_is_created_with_its_view_model()
        {
            var container = ProgramContainer.Container;
            // The host's platform, as its start sets it up, and the app with its resources.
            ProgramUi.UseHostPlatform();
            Application.Current = ProgramUi.NewApp();

            using (AsyncScopedLifestyle.BeginScope(container))
            {
                var navigation = container.GetInstance<INavigationService>();
                // Both methods are non-public instance methods looked up by name through
                // reflection.
                var pageOf = navigation.GetType().GetMethod("GetPageTypeForViewModel", BindingFlags.NonPublic | BindingFlags.Instance);
                var create = navigation.GetType().GetMethod("CreatePage", BindingFlags.NonPublic | BindingFlags.Instance);
                // A view model whose mapped type is null or not a Page is left out, because
                // IsAssignableFrom returns false for both.
                var viewModels = typeof(App).Assembly.GetTypes()
                    .Where(type => typeof(BaseViewModel).IsAssignableFrom(type) && !type.IsAbstract
                        && typeof(Page).IsAssignableFrom((Type)pageOf.Invoke(navigation, new object[] { type })))
                    .ToList();
                var failed = viewModels.Where(type =>
                {
                    try
                    {
                        // The comparison is exact, so a page whose BindingContext is null, or of a
                        // derived or other type, counts as failed.
                        return ((Page)create.Invoke(navigation, new object[] { type })).BindingContext?.GetType() != type;
                    }
                    catch (TargetInvocationException e)
                    {
                        // Reflection wraps the page's own exception in TargetInvocationException,
                        // so the inner exception is the one printed.
                        Console.WriteLine(type.Name + ": " + e.InnerException);
                        return true;
                    }
                }).Select(type => type.Name).ToList();

                // The filter must also have found more than 30 view models, so an empty selection
                // cannot pass on Assert.Empty alone.
                Assert.True(viewModels.Count > 30);
                Assert.Empty(failed);
            }
        }
    }
}
