/*
 * Builds a single Autofac container on first use of Instance and lets callers resolve view models
 * by name or services by type. Both page view models are registered under their class names as
 * INotifyPropertyChanged, and each resolve creates a new one, while the navigation service is one
 * shared instance.
 */
using Autofac;
using Shared.Services;
using Shared.ViewModels;
using System;
using System.ComponentModel;

namespace Shared
{
    internal class GlobalServices
    {
        private static Lazy<GlobalServices> _instance;
        private Autofac.IContainer _container;

        static GlobalServices()
        {
            // Lazy delays building the container until Instance is first read, and its default
            // thread-safe mode builds it only once even if the first reads happen at the same
            // time.
            _instance = new Lazy<GlobalServices>(() =>
            {
                var services = new GlobalServices();
                services.Initialise();
                return services;
            });
        }

        private void Initialise()
        {
            var builder = new ContainerBuilder();

            // View Models
            builder.RegisterType<SearchPageViewModel>().Named<INotifyPropertyChanged>(typeof(SearchPageViewModel).Name).As<INotifyPropertyChanged>().InstancePerDependency();
            // Registered as itself so SearchPageViewModel can take a Func<StoryViewModel> and get
            // a fresh instance on every call.
            builder.RegisterType<StoryViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<StoryPageViewModel>().Named<INotifyPropertyChanged>(typeof(StoryPageViewModel).Name).As<INotifyPropertyChanged>().InstancePerDependency();

            // Services
            var navigationService = new NavigationService();
            builder.RegisterInstance<INavigationService>(navigationService);
            builder.RegisterType<BingBusinessNews>().As<INewsService>();
            builder.RegisterType<WebPageHashingService>().As<IWebPageHashingService>();
            builder.RegisterType<DialogService>().As<IDialogService>();

            // Container
            this._container = builder.Build();
        }

        public T ResolveNamed<T>(string name)
        {
            return this._container.ResolveNamed<T>(name);
        }

        public T ResolveService<T>()
        {
            return this._container.Resolve<T>();
        }

        public static GlobalServices Instance
        {
            get { return _instance.Value; }
        }
    }
}
