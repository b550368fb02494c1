// Stands in for the product's web API: its in-memory data for one run, loaded from seed.json, changed by what clients send.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace ApiServer
{
    public class Store
    {
        DateTime _last;

        /// <summary>Hold this while reading or changing the lists.</summary>
        public object Gate { get; } = new object();
        public List<Member> Members { get; set; } = new List<Member>();
        public List<Workout> Workouts { get; set; } = new List<Workout>();
        public List<WorkoutTag> WorkoutTags { get; set; } = new List<WorkoutTag>();
        public List<Favorite> Favorites { get; set; } = new List<Favorite>();
        public List<Team> Teams { get; set; } = new List<Team>();
        public List<PlanCategory> PlanCategories { get; set; } = new List<PlanCategory>();
        public List<Plan> Plans { get; set; } = new List<Plan>();
        public List<PlanWeek> PlanWeeks { get; set; } = new List<PlanWeek>();
        public List<PlanWorkout> PlanWorkouts { get; set; } = new List<PlanWorkout>();
        public List<PlannedActivity> PlannedActivities { get; set; } = new List<PlannedActivity>();
        public List<Annotation> Annotations { get; set; } = new List<Annotation>();
        public List<WorkoutRecord> WorkoutRecords { get; set; } = new List<WorkoutRecord>();
        /// <summary>Log uploads received (POST /api/v1/logs), newest last.</summary>
        public List<string> LogUploads { get; } = new List<string>();

        /// <summary>Reads the seed (the embedded seed.json when no path is given) and computes what it leaves out.</summary>
        public static Store Load(string seedPath = null)
        {
            using var stream = seedPath != null ? File.OpenRead(seedPath)
                : typeof(Store).Assembly.GetManifestResourceStream("seed.json");
            var store = JsonSerializer.Deserialize<Store>(stream, new JsonSerializerOptions(JsonSerializerDefaults.Web));
            store.Prepare();
            return store;
        }

        /// <summary>A server time later than every earlier one, so `since` reads never miss a change.</summary>
        public DateTime Stamp()
        {
            var now = DateTime.UtcNow;
            _last = now > _last ? now : _last.AddTicks(1);
            return _last;
        }

        void Prepare()
        {
            var today = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified);
            foreach (var w in Workouts) { w.Compute(); w.Created = DateTime.UtcNow.AddDays(-w.Id); }
            foreach (var a in PlannedActivities) a.Date = today.AddDays(a.DayOffset);
            foreach (var a in Annotations) { a.StartDate = today.AddDays(a.DayOffset); a.EndDate = a.StartDate.AddDays(a.Days - 1); }
            foreach (var r in WorkoutRecords)
            {
                r.Started = DateTime.Today.AddDays(r.DayOffset).AddHours(r.StartHour).ToUniversalTime();
                var workout = Workouts.FirstOrDefault(w => w.Id == r.WorkoutId);
                foreach (var s in r.Segments ?? new List<double[]>())
                    for (int i = 0; i < (int)s[0]; i++)
                    {
                        int t = r.Data.Count;
                        r.Data.Add(new RidePoint { T = t, Power = s[1], HeartRate = s[2], Cadence = s[3], Speed = RideMath.SpeedFor(s[1]),
                            Target = Math.Round((workout?.TargetAt(t) ?? 0) * r.Ftp) });
                    }
                r.Segments = null;
                RideMath.Summarize(r);
            }
            foreach (var p in Plans) AddPlanSchedule(p);
            var stamp = Stamp();
            foreach (var e in All()) e.Modified = stamp;
        }

        void AddPlanSchedule(Plan p)
        {
            var schedule = p.Schedule ?? new List<List<int[]>>();
            for (int week = 1; week <= schedule.Count; week++)
            {
                var rides = schedule[week - 1].Select(d => (day: d[0], w: Workouts.First(w => w.Id == d[1]))).ToList();
                foreach (var (day, w) in rides)
                    PlanWorkouts.Add(new PlanWorkout { Id = PlanWorkouts.Count + 1, PlanId = p.Id, Week = week, DayOfWeek = day, WorkoutId = w.Id,
                        Tss = w.Tss, IntensityFactor = w.IntensityFactor });
                PlanWeeks.Add(new PlanWeek { Id = PlanWeeks.Count + 1, PlanId = p.Id, Week = week, Rides = rides.Count,
                    Tips = p.WeekTips != null && week <= p.WeekTips.Count ? p.WeekTips[week - 1] : null,
                    Tss = Math.Round(rides.Sum(r => r.w.Tss)), Hours = Math.Round(rides.Sum(r => r.w.DurationSeconds) / 3600.0, 1) });
            }
            var weeks = PlanWeeks.Where(w => w.PlanId == p.Id).ToList();
            p.Weeks = weeks.Count;
            p.TssPerWeek = weeks.Count == 0 ? 0 : Math.Round(weeks.Average(w => w.Tss));
            p.HoursPerWeek = weeks.Count == 0 ? 0 : Math.Round(weeks.Average(w => w.Hours), 1);
            p.RidesPerWeek = weeks.Count == 0 ? 0 : Math.Round(weeks.Average(w => w.Rides), 1);
            p.Schedule = null;
        }

        IEnumerable<Entity> All() => Members.Cast<Entity>().Concat(Workouts).Concat(WorkoutTags).Concat(Favorites).Concat(Teams)
            .Concat(PlanCategories).Concat(Plans).Concat(PlanWeeks).Concat(PlanWorkouts).Concat(PlannedActivities)
            .Concat(Annotations).Concat(WorkoutRecords);

        /// <summary>The member whose username or email is this name.</summary>
        public Member FindMember(string username) =>
            Members.FirstOrDefault(m => string.Equals(m.Username, username, StringComparison.OrdinalIgnoreCase) ||
                                        string.Equals(m.Email, username, StringComparison.OrdinalIgnoreCase));

        public Member SignIn(string username, string password)
        {
            lock (Gate)
            {
                var m = FindMember(username);
                return m != null && m.Password == password ? m : null;
            }
        }

        /// <summary>Workouts a member may see: the library, its own custom ones, and team-only ones of its teams.</summary>
        public IEnumerable<Workout> WorkoutsFor(Member m) => Workouts.Where(w =>
            w.MemberId == m.Id || (w.MemberId == Workout.LibraryMemberId &&
            (!w.TeamOnly || Teams.Any(t => t.MemberIds.Contains(m.Id) && t.WorkoutIds.Contains(w.Id)))));

        /// <summary>What each sync read returns for a member, by route name, in the form it is sent.</summary>
        public Dictionary<string, Func<Member, IEnumerable<(Entity item, object view)>>> SyncKinds() => new()
        {
            ["workouts"] = m => Pair(WorkoutsFor(m)),
            ["workout-tags"] = m => Pair(WorkoutTags),
            ["favorites"] = m => Pair(Favorites.Where(f => f.MemberId == m.Id)),
            ["teams"] = m => Teams.Where(t => t.Sees(m)).Select(t => ((Entity)t, t.ViewFor(m))),
            ["plan-categories"] = m => Pair(PlanCategories),
            ["plans"] = m => Pair(Plans),
            ["plan-weeks"] = m => Pair(PlanWeeks),
            ["plan-workouts"] = m => Pair(PlanWorkouts),
            ["planned-activities"] = m => Pair(PlannedActivities.Where(a => a.MemberId == m.Id)),
            ["annotations"] = m => Pair(Annotations.Where(a => a.MemberId == m.Id)),
            ["workout-records"] = m => Pair(WorkoutRecords.Where(r => r.MemberId == m.Id)),
        };

        static IEnumerable<(Entity, object)> Pair(IEnumerable<Entity> items) => items.Select(e => (e, (object)e));

        /// <summary>
        /// For tests: adds an item as if changed on the server now (a following `since` read returns it). Int ids of 0
        /// are given the next free id; a workout's, plan's or record's derived fields are computed.
        /// </summary>
        public T Add<T>(T item) where T : Entity
        {
            lock (Gate)
            {
                switch (item)
                {
                    case Workout w: w.Id = NextId(w.Id, Workouts.Select(x => x.Id)); w.Compute(); w.Created = DateTime.UtcNow; Workouts.Add(w); break;
                    case WorkoutTag t: t.Id = NextId(t.Id, WorkoutTags.Select(x => x.Id)); WorkoutTags.Add(t); break;
                    case Favorite f: f.Id = NextId(f.Id, Favorites.Select(x => x.Id)); Favorites.Add(f); break;
                    case Team t: t.Id = NextId(t.Id, Teams.Select(x => x.Id)); Teams.Add(t); break;
                    case PlanCategory c: c.Id = NextId(c.Id, PlanCategories.Select(x => x.Id)); PlanCategories.Add(c); break;
                    case Plan p:
                        p.Id = NextId(p.Id, Plans.Select(x => x.Id)); Plans.Add(p);
                        int weeks = PlanWeeks.Count, workouts = PlanWorkouts.Count;
                        AddPlanSchedule(p);
                        foreach (var e in PlanWeeks.Skip(weeks).Cast<Entity>().Concat(PlanWorkouts.Skip(workouts))) e.Modified = Stamp();
                        break;
                    case PlannedActivity a: a.Id = NextId(a.Id, PlannedActivities.Select(x => x.Id)); PlannedActivities.Add(a); break;
                    case Annotation a: a.Id = NextId(a.Id, Annotations.Select(x => x.Id)); Annotations.Add(a); break;
                    case WorkoutRecord r: r.Id ??= Guid.NewGuid().ToString(); if (r.Data.Count > 0) RideMath.Summarize(r); WorkoutRecords.Add(r); break;
                    default: throw new ArgumentException($"Cannot add a {typeof(T).Name}.");
                }
                item.Modified = Stamp();
                return item;
            }
        }

        /// <summary>For tests: marks an item changed (after editing it under Gate) or deleted, so the next `since` read returns it.</summary>
        public void Touch(Entity item, bool delete = false)
        {
            lock (Gate)
            {
                item.Deleted |= delete;
                item.Modified = Stamp();
            }
        }

        static int NextId(int id, IEnumerable<int> taken) => id != 0 ? id : taken.DefaultIfEmpty(0).Max() + 1;
    }
}
