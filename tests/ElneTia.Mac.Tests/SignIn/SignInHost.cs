/*
 * Builds a container holding the sign-in and sync services over a test database in a given folder,
 * with the HTTP client aimed at a given base URL. A screen log stands in for the presentation
 * engine and records which screens the services ask for. Once the database is built, the log gets
 * the database's accessor so that Add can resolve view models the way the real engine does.
 * Disposing closes the database.
 */
using System;
using System.Collections.Generic;
using ElneTia.Adapter;
using ElneTia.Client.Api;
using ElneTia.Client.Desktop;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Services;
using ElneTia.Interfaces;
using ElneTia.Mac.Services;
using ElneTia.Mac.Tests.Data;
using TinyIoC;

namespace ElneTia.Mac.Tests.SignIn
{
    /// <summary>
    /// The sign-in and sync part of the program's container, registered as TinyIoCConfig registers it,
    /// over a database in its own folder and talking to the API stand-in at the given address. Only the
    /// presentation engine is replaced, by a log of the screens asked for.
    /// </summary>
    public sealed class SignInHost : IDisposable
    {
        public SignInHost(string baseUrl, string folder = null)
        {
            // The lambda registers into the database's container; folder is passed on to
            // TestDatabase as given, including null.
            Database = new TestDatabase(c =>
            {
                // Registered first because the next line resolves it while the container is still
                // being filled.
                c.Register<ISystemInfoProvider, SystemInfoProvider>().AsSingleton();
                // The client is built at once with the base URL, not resolved lazily.
                c.Register<IHttpClient>(ApiHttpClient.Create(baseUrl, c.Resolve<ISystemInfoProvider>(), c.Resolve<IFileLogger>()));
                c.Register<IAccountStore, AccountStore>().AsSingleton();
                c.Register<IMemberService, MemberService>().AsSingleton();
                c.Register<INetworkConnectivityService, NetworkConnectivityService>().AsSingleton();
                c.Register<ISynchronizationService, SynchronizationService>().AsSingleton();
                c.Register<IUrlService, Mac.Services.UrlService>().AsSingleton();
                c.Register<IFileStore, NonPortable.FileStore>().AsSingleton();
                c.Register<IHttpGetClient, NonPortable.Http.HttpGetClient>().AsSingleton();
                c.Register<ApiClientContext>().AsSingleton();
                c.Register<Members>().AsSingleton();
                c.Register<Teams>().AsSingleton();
                c.Register<WorkoutFavorites>().AsSingleton();
                // Multi-instance, so every resolve returns a new adapter.
                c.Register<ISyncAdapter<Client.Domain.Annotation, Model.V1.AnnotationModel>, Client.Api.Adapters.V1.AnnotationAdapter>().AsMultiInstance();
                c.Register<ISyncAdapter<Client.Domain.Member, Model.V2.MemberModel>, Client.Api.Adapters.V2.MemberAdapter>().AsMultiInstance();
                c.Register<ISyncAdapter<Client.Domain.PlannedActivity, Model.V1.PlannedActivityModel>, Client.Api.Adapters.V1.PlannedActivityAdapter>().AsMultiInstance();
                c.Register<ISyncAdapter<Client.Domain.Workout, Model.V2.WorkoutModel>, Client.Api.Adapters.V2.WorkoutAdapter>().AsMultiInstance();
                c.Register<ISyncAdapter<Client.Domain.WorkoutRecord, Model.V3.WorkoutRecordModel>, Client.Api.Adapters.WorkoutRecordAdapter>().AsMultiInstance();
                c.Register<ISyncAdapter<Client.Domain.WorkoutTag, Model.WorkoutTagModel>, Client.Api.Adapters.V1.WorkoutTagAdapter>().AsMultiInstance();
                // Screens is already set by its property initializer, which runs before this
                // constructor body.
                c.Register<IPresentationEngine>(Screens);
            }, folder);
            // Add resolves through this accessor, so calling Add before this line would fail on a
            // null Accessor.
            Screens.Accessor = Database.Get<IAccessor>();
        }

        public TestDatabase Database { get; }

        public ScreenLog Screens { get; } = new ScreenLog();

        public T Get<T>() => Database.Get<T>();

        public void Dispose() => Database.Close();

        /// <summary>
        /// The program's HTTP client, reading its base address from the test instead of the user defaults.
        /// </summary>
        private sealed class ApiHttpClient : Mac.Services.HttpClient
        {
            /// <summary>
            /// Each thread has its own copy; GetBaseUrlFromConfig returns what Create set on the
            /// calling thread, and null on a thread where Create never ran.
            /// </summary>
            [ThreadStatic]
            private static string _baseUrl;

            private ApiHttpClient(ISystemInfoProvider systemInfoProvider, IFileLogger logger)
                : base(systemInfoProvider, logger)
            {
            }

            /// <summary>
            /// Stores the address before building the client that reads it.
            /// </summary>
            public static ApiHttpClient Create(string baseUrl, ISystemInfoProvider systemInfoProvider, IFileLogger logger)
            {
                _baseUrl = baseUrl;
                return new ApiHttpClient(systemInfoProvider, logger);
            }

            protected override string GetBaseUrlFromConfig() => _baseUrl;
        }
    }

    /// <summary>
    /// The screens asked for, in order; Add resolves the item from the container as the program's engine does.
    /// </summary>
    public sealed class ScreenLog : IPresentationEngine
    {
        /// <summary>
        /// In the order Show was called; Remove and RemoveAll take entries out of this same list.
        /// </summary>
        public List<(string Region, object Item)> Shown { get; } = new List<(string, object)>();

        public List<string> Activated { get; } = new List<string>();

        public IAccessor Accessor { get; set; }

        /// <summary>
        /// Ignored; Add resolves items straight from the accessor instead.
        /// </summary>
        public void Register<TItem>(string regionName, Func<TItem> getItem)
        {
        }

        /// <summary>
        /// Resolves the item, records it in the region and returns the same instance.
        /// </summary>
        public TItem Add<TItem>(string regionName) where TItem : class
        {
            var item = Accessor.Get<TItem>();
            Show(regionName, item);
            return item;
        }

        public void Show(string regionName, object item) => Shown.Add((regionName, item));

        /// <summary>
        /// Removes only the first entry equal to this region and item pair.
        /// </summary>
        public void Remove(string regionName, object item) => Shown.Remove((regionName, item));

        public void RemoveAll(string regionName) => Shown.RemoveAll(x => x.Region == regionName);

        /// <summary>
        /// The items of one region, in the order they were shown.
        /// </summary>
        public object[] ItemsInRegion(string regionName) => Shown.FindAll(x => x.Region == regionName).ConvertAll(x => x.Item).ToArray();

        /// <summary>
        /// Records each activation, repeats included.
        /// </summary>
        public void ActivateRegionContainers(string regionName) => Activated.Add(regionName);
    }
}
