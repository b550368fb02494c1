// Stands in for the product's web API: the routes under /api/v1 (see API.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace ApiServer
{
    public static class ApiEndpoints
    {
        static readonly JsonSerializerOptions Web = new JsonSerializerOptions(JsonSerializerDefaults.Web);
        static readonly string[] Genders = { "Male", "Female", "Unspecified" };

        public static void Map(WebApplication app, Store store)
        {
            var tokens = new Tokens();
            var api = app.MapGroup("/api/v1");

            api.MapPost("/signin", async (HttpContext c) =>
            {
                var (user, password) = BasicCredentials(c);
                if (user == null && c.Request.HasJsonContentType())
                {
                    var body = await c.Request.ReadFromJsonAsync<JsonObject>();
                    user = Get<string>(body, "username");
                    password = Get<string>(body, "password");
                }
                var m = store.SignIn(user, password);
                if (m == null) return Results.Json(new { error = "Invalid username or password." }, statusCode: 401);
                lock (store.Gate) return Results.Ok(new { token = tokens.Issue(m), memberId = m.Id, m.Username, m.AccountStatus, member = m });
            });

            var signedIn = api.MapGroup("").AddEndpointFilter(async (ctx, next) =>
            {
                var m = Authenticate(ctx.HttpContext, store, tokens);
                if (m == null) return Results.Json(new { error = "Sign in first." }, statusCode: 401);
                ctx.HttpContext.Items[typeof(Member)] = m;
                return await next(ctx);
            });
            var active = signedIn.MapGroup("").AddEndpointFilter(async (ctx, next) =>
                Me(ctx.HttpContext).IsActive ? await next(ctx)
                    : Results.Json(new { error = "Your account is inactive.", accountStatus = "inactive" }, statusCode: 403));

            // Member pictures are public links, as a file host serves them; the server names them by its own address.
            app.Lifetime.ApplicationStarted.Register(() =>
            {
                lock (store.Gate)
                    foreach (var m in store.Members) m.AvatarUrl ??= $"{app.Urls.First().TrimEnd('/')}/api/v1/members/{m.Id}/avatar.png";
            });
            api.MapGet("/members/{id:int}/avatar.png", (int id) =>
            {
                lock (store.Gate)
                    return store.Members.FirstOrDefault(m => m.Id == id) is Member m ? Results.File(Avatar.Png(m), "image/png") : Results.NotFound();
            });
            api.MapGet("/workout-records/{id}/map.png", (string id) =>
            {
                lock (store.Gate)
                    return store.WorkoutRecords.FirstOrDefault(r => r.Id == id && r.IsOutside && !r.Deleted) is WorkoutRecord r ? Results.File(Avatar.Png(r.Id), "image/png") : Results.NotFound();
            });
            signedIn.MapGet("/members/current", (HttpContext c) => { lock (store.Gate) return Results.Ok(Me(c)); });
            signedIn.MapPut("/members/current", (HttpContext c, JsonObject body) =>
            {
                lock (store.Gate)
                {
                    var m = Me(c);
                    int? ftp = Get<int?>(body, "ftp"), wheel = Get<int?>(body, "wheelCircumferenceMm");
                    double? weight = Get<double?>(body, "weightKg");
                    string gender = Get<string>(body, "gender");
                    if (ftp is < 1 or > 1000) return Error("ftp must be 1-1000.");
                    if (weight is < 1 or > 1000) return Error("weightKg must be 1-1000.");
                    if (wheel is < 1) return Error("wheelCircumferenceMm must be positive.");
                    if (gender != null && !Genders.Contains(gender)) return Error("gender must be Male, Female or Unspecified.");
                    m.Ftp = ftp ?? m.Ftp;
                    m.WeightKg = weight ?? m.WeightKg;
                    m.WheelCircumferenceMm = wheel ?? m.WheelCircumferenceMm;
                    m.Gender = gender ?? m.Gender;
                    m.IsMetric = Get<bool?>(body, "isMetric") ?? m.IsMetric;
                    m.FirstName = Get<string>(body, "firstName") ?? m.FirstName;
                    m.LastName = Get<string>(body, "lastName") ?? m.LastName;
                    m.Email = Get<string>(body, "email") ?? m.Email;
                    if (Find(body, "settings") is JsonObject s)
                    {
                        var set = m.Settings;
                        set.PowerSmoothingSeconds = Get<int?>(s, "powerSmoothingSeconds") ?? set.PowerSmoothingSeconds;
                        set.ShowWorkoutText = Get<bool?>(s, "showWorkoutText") ?? set.ShowWorkoutText;
                        set.WorkoutTextSounds = Get<bool?>(s, "workoutTextSounds") ?? set.WorkoutTextSounds;
                        set.PedalToResume = Get<bool?>(s, "pedalToResume") ?? set.PedalToResume;
                        set.IntervalSounds = Get<bool?>(s, "intervalSounds") ?? set.IntervalSounds;
                        set.SoundVolume = Math.Clamp(Get<int?>(s, "soundVolume") ?? set.SoundVolume, 0, 100);
                    }
                    m.Modified = store.Stamp();
                    return Results.Ok(m);
                }
            });

            signedIn.MapGet("/subscription", (HttpContext c) => { lock (store.Gate) return Results.Ok(Subscription(Me(c))); });
            signedIn.MapPut("/subscription/plan", (HttpContext c, JsonObject body) => ChangeSubscription(c, store, m =>
            {
                var plan = Get<string>(body, "plan");
                if (!Billing.Options.Any(o => o.Plan == plan)) return "plan must be monthly or annual.";
                m.Plan = plan;
                return null;
            }));
            signedIn.MapPost("/subscription/cancel", (HttpContext c) => ChangeSubscription(c, store, m => { m.Canceling = true; return null; }));
            signedIn.MapPost("/subscription/resume", (HttpContext c) => ChangeSubscription(c, store, m => { m.Canceling = false; return null; }));

            signedIn.MapPost("/logs", async (HttpContext c) =>
            {
                var text = await new StreamReader(c.Request.Body, Encoding.UTF8).ReadToEndAsync();
                lock (store.Gate) store.LogUploads.Add(text);
                return Results.NoContent();
            });

            foreach (var kind in store.SyncKinds().Keys)
                active.MapGet("/" + kind, (HttpContext c) =>
                {
                    DateTime? since = null;
                    string text = c.Request.Query["since"];
                    if (!string.IsNullOrEmpty(text))
                    {
                        if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var t))
                            return Error("since must be an ISO 8601 time.");
                        since = t;
                    }
                    lock (store.Gate)
                    {
                        var serverTime = store.Stamp();
                        var items = store.SyncKinds()[kind](Me(c))
                            .Where(p => since == null ? !p.item.Deleted : p.item.Modified > since).Select(p => p.view).ToList();
                        return Results.Ok(new { serverTime, items });
                    }
                });

            active.MapPut("/favorites/{workoutId:int}", (HttpContext c, int workoutId) => SetFavorite(c, store, workoutId, true));
            active.MapDelete("/favorites/{workoutId:int}", (HttpContext c, int workoutId) => SetFavorite(c, store, workoutId, false));

            active.MapPost("/workout-records", (HttpContext c, WorkoutRecord r) =>
            {
                lock (store.Gate)
                {
                    var m = Me(c);
                    var old = store.WorkoutRecords.FirstOrDefault(x => x.Id == r.Id);
                    if (old != null && old.MemberId != m.Id) return Results.Json(new { error = "Id taken." }, statusCode: 409);
                    if (old != null) store.WorkoutRecords.Remove(old);
                    r.MemberId = m.Id;
                    r.Deleted = false;
                    r.Segments = null;
                    r.Data ??= new();
                    if (r.Ftp <= 0) r.Ftp = m.Ftp;
                    if (r.OriginalFtp <= 0) r.OriginalFtp = r.Ftp;
                    if (r.Started == default) r.Started = DateTime.UtcNow.AddSeconds(-Math.Max(r.DurationSeconds, r.Data.Count));
                    return Results.Ok(store.Add(r));
                }
            });
            active.MapPut("/workout-records/{id}/notes", (HttpContext c, string id, JsonObject body) =>
                WithRecord(c, store, id, r => { r.Notes = Get<string>(body, "notes"); store.Touch(r); return Results.Ok(r); }));
            active.MapGet("/workout-records/{id}/data", (HttpContext c, string id) =>
                WithRecord(c, store, id, r => Results.Ok(new { recordId = r.Id, points = r.Data })));
            active.MapDelete("/workout-records/{id}", (HttpContext c, string id) =>
                WithRecord(c, store, id, r => { store.Touch(r, delete: true); return Results.NoContent(); }));
        }

        static Member Me(HttpContext c) => (Member)c.Items[typeof(Member)];

        static IResult Error(string message) => Results.Json(new { error = message }, statusCode: 400);

        static (string user, string password) BasicCredentials(HttpContext c)
        {
            string header = c.Request.Headers.Authorization;
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return (null, null);
            try
            {
                var pair = Encoding.Latin1.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
                int colon = pair.IndexOf(':');
                return colon < 0 ? (null, null) : (pair.Substring(0, colon), pair.Substring(colon + 1));
            }
            catch (FormatException) { return (null, null); }
        }

        static Member Authenticate(HttpContext c, Store store, Tokens tokens)
        {
            string header = c.Request.Headers.Authorization;
            if (header != null && header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                var id = tokens.MemberId(header.Substring(7).Trim());
                lock (store.Gate) return store.Members.FirstOrDefault(m => m.Id == id);
            }
            var (user, password) = BasicCredentials(c);
            return store.SignIn(user, password);
        }

        static JsonNode Find(JsonObject o, string name) =>
            o?.FirstOrDefault(kv => string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)).Value;

        /// <summary>A field of a request body, its name matched in any case (the program's JSON writer keeps C# casing).</summary>
        static T Get<T>(JsonObject o, string name) => Find(o, name) is JsonNode n ? n.Deserialize<T>(Web) : default;

        static object Subscription(Member m)
        {
            var status = !m.IsActive ? "inactive" : m.Canceling ? "canceling" : "active";
            var option = Billing.Options.FirstOrDefault(o => o.Plan == m.Plan && m.IsActive);
            return new
            {
                status, plan = option.Plan, price = option.Plan == null ? (decimal?)null : option.Price, currency = "USD", period = option.Period,
                nextBillingDate = status == "active" ? m.PaidThrough : null, paidThroughDate = m.IsActive ? m.PaidThrough : null,
                paymentMethod = m.PaymentMethod,
                isInRefundPeriod = m.IsActive && DateTime.Today < m.FirstPayment?.Date.AddDays(Billing.RefundDays),
                options = Billing.Options.Select(o => new { o.Plan, o.Price, o.Period, o.Benefit }),
            };
        }

        static IResult ChangeSubscription(HttpContext c, Store store, Func<Member, string> change)
        {
            lock (store.Gate)
            {
                var m = Me(c);
                if (!m.IsActive) return Results.Json(new { error = "No active subscription." }, statusCode: 402);
                var error = change(m);
                if (error != null) return Error(error);
                m.Modified = store.Stamp();
                return Results.Ok(Subscription(m));
            }
        }

        static IResult SetFavorite(HttpContext c, Store store, int workoutId, bool on)
        {
            lock (store.Gate)
            {
                var m = Me(c);
                if (!store.WorkoutsFor(m).Any(w => w.Id == workoutId && !w.Deleted)) return Results.NotFound();
                var f = store.Favorites.FirstOrDefault(x => x.MemberId == m.Id && x.WorkoutId == workoutId);
                if (f == null) return Results.Ok(store.Add(new Favorite { MemberId = m.Id, WorkoutId = workoutId, IsFavorite = on }));
                f.IsFavorite = on;
                store.Touch(f);
                return Results.Ok(f);
            }
        }

        static IResult WithRecord(HttpContext c, Store store, string id, Func<WorkoutRecord, IResult> then)
        {
            lock (store.Gate)
            {
                var r = store.WorkoutRecords.FirstOrDefault(x => x.Id == id && x.MemberId == Me(c).Id && !x.Deleted);
                return r == null ? Results.NotFound() : then(r);
            }
        }
    }
}
