// Stands in for the product's web API: builds and starts the app, from the command line or in-process for tests.
using System;
using System.Linq;
using System.Net;
using System.Text.Json.Serialization.Metadata;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http.Json;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ApiServer
{
    public static class ApiHost
    {
        public const string DefaultUrl = "http://127.0.0.1:5080";

        /// <summary>`dotnet run --project stubs/ApiServer -- --urls http://127.0.0.1:5080`</summary>
        public static void Main(string[] args)
        {
            var (app, _) = Build(args, null);
            app.Start();
            Console.WriteLine($"ApiServer listening on {string.Join(", ", app.Urls)}");
            app.WaitForShutdown();
        }

        /// <summary>
        /// For tests: starts the server in this process on a loopback URL (port 0 picks a free port) with a fresh
        /// store from the seed (the embedded seed.json unless a path is given). Dispose the handle to stop it.
        /// </summary>
        public static RunningApiServer Start(string url = "http://127.0.0.1:0", string seedPath = null)
        {
            var (app, store) = Build(new[] { "--urls", url }, seedPath);
            app.Start();
            return new RunningApiServer(app, store, app.Urls.First());
        }

        static (WebApplication app, Store store) Build(string[] args, string seedPath)
        {
            var builder = WebApplication.CreateBuilder(args);
            var urls = builder.Configuration["urls"] ?? DefaultUrl;
            foreach (var u in urls.Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                var host = new Uri(u.Trim()).Host.Trim('[', ']');
                if (host != "localhost" && !(IPAddress.TryParse(host, out var ip) && IPAddress.IsLoopback(ip)))
                    throw new ArgumentException($"ApiServer binds to loopback only, not '{u}'.");
            }
            builder.WebHost.UseUrls(urls);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddRequestDecompression();
            builder.Services.Configure<JsonOptions>(o => o.SerializerOptions.TypeInfoResolver =
                new DefaultJsonTypeInfoResolver { Modifiers = { HidePrivate } });

            var store = Store.Load(seedPath);
            var app = builder.Build();
            app.UseRequestDecompression();
            ApiEndpoints.Map(app, store);
            Appcast.Map(app);
            return (app, store);
        }

        /// <summary>Fields marked [Private] are read from JSON but never written to it.</summary>
        static void HidePrivate(JsonTypeInfo info)
        {
            foreach (var p in info.Properties)
                if (p.AttributeProvider?.IsDefined(typeof(PrivateAttribute), true) == true)
                    p.ShouldSerialize = (_, _) => false;
        }
    }
}
