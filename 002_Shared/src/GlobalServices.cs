/*
 * Builds one Autofac container on first use and hands out objects from it through a single shared
 * instance. The static constructor only wraps creation in a Lazy, so Initialise, which registers
 * the types and builds the container, runs when Instance is first read. Page view models are
 * looked up by class name through ResolveNamed, and services by interface through ResolveService.
 */
using Autofac;
using Shared.Services;
using Shared.ViewModels;
using System;

namespace Shared
{
    internal class GlobalServices
    {
        private static Lazy<GlobalServices> _instance;
        private IContainer _container;

        static GlobalServices()
        {
            _instance = new Lazy<GlobalServices>(() =>
            {
                var newInstance = new GlobalServices();
                newInstance.Initialise();
                return newInstance;
            });
        }

        private void Initialise()
        {
            var containerBuilder = new ContainerBuilder();
            // Registered under the class name, so
            // ResolveNamed<INotifyPropertyChanged>("SearchPageViewModel") returns a new object on
            // each call.
            containerBuilder.RegisterType<SearchPageViewModel>()
                .Named<System.ComponentModel.INotifyPropertyChanged>(typeof(SearchPageViewModel).Name)
                .As<System.ComponentModel.INotifyPropertyChanged>()
                .InstancePerDependency();
            // Registered as itself so that Autofac can supply the Func<StoryViewModel> factory
            // that SearchPageViewModel asks for.
            containerBuilder.RegisterType<StoryViewModel>()
                .AsSelf()
                .InstancePerDependency();
            containerBuilder.RegisterType<StoryPageViewModel>()
                .Named<System.ComponentModel.INotifyPropertyChanged>(typeof(StoryPageViewModel).Name)
                .As<System.ComponentModel.INotifyPropertyChanged>()
                .InstancePerDependency();
            // One NavigationService object is registered, so every view model and DialogService
            // resolved here shares its parameter and state stacks.
            var navigationService = new NavigationService();
            containerBuilder.RegisterInstance<INavigationService>(navigationService);
            containerBuilder.RegisterType<BingBusinessNews>().As<INewsService>();
            containerBuilder.RegisterType<WebPageHashingService>().As<IWebPageHashingService>();
            containerBuilder.RegisterType<DialogService>().As<IDialogService>();
            _container = containerBuilder.Build();

        }

        public T ResolveNamed<T>(string name)
        {
            return _container.ResolveNamed<T>(name);
        }

        public T ResolveService<T>()
        {
            return _container.Resolve<T>();
        }

        public static GlobalServices Instance
        {
            get
            {
                return _instance.Value;

            }


        }

    }
}
