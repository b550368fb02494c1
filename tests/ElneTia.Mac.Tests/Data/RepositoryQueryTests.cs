/*
 * Builds a small library in a SQLite test database and checks each repository query against it.
 * xUnit makes a new instance for every test, so the constructor seeds and commits a fresh database
 * each time and Dispose releases it. The tests read through the repository interfaces and one raw
 * Query provider, and compare sorted id arrays or fixed orderings.
 */
using System.Linq;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Domain.Client.SQLite;
using Xunit;

namespace ElneTia.Mac.Tests.Data
{
    /// <summary>
    /// Each query the repositories offer, on a small library: member 1 owns the library workouts,
    /// member 7 rides some of them, is in team 20 and follows plan 40.
    /// </summary>
    public class RepositoryQueryTests : System.IDisposable
    {
        private readonly TestDatabase _db = new TestDatabase();
        private readonly Member _rider;
        /// <summary>
        /// Starts at 100 so that each ++_id hands the link rows 101, 102 and on, apart from the ids
        /// below 100 given to members, workouts, teams and plans.
        /// </summary>
        private int _id = 100;

        public RepositoryQueryTests()
        {
            _db.Add<Member>(x => { x.Id = 1; x.Username = "library"; x.Ftp = 250; });
            _rider = _db.Add<Member>(x => { x.Id = 7; x.Username = "rider"; x.Ftp = 200; });
            // The Ramp family: a base plus "+1", "-2" and "+3" variants; "Ramp Up +1" shares the
            // prefix, but the variant query leaves it out.
            Workout(10, "Ramp");
            Workout(11, "Ramp +1");
            Workout(12, "Ramp -2");
            Workout(13, "Ramp +3");
            Workout(14, "Ramp Up +1");
            Workout(15, "Spin");
            // The rider's own custom workout, the only one with IsCustom set.
            _db.Add<Workout>(x => { x.Id = 16; x.MemberId = 7; x.Name = "Mine +1"; x.IsCustom = true; });
            foreach (var (workout, favorite) in new[] { (10, true), (11, false), (13, true), (15, false), (16, false) })
                _db.Add<MemberWorkout>(x => { x.Id = ++_id; x.MemberId = 7; x.WorkoutId = workout; x.IsFavorite = favorite; });
            // Member 1's favourite: none of the rider's queries may return workout 12 through this
            // link.
            _db.Add<MemberWorkout>(x => { x.Id = ++_id; x.MemberId = 1; x.WorkoutId = 12; x.IsFavorite = true; });

            _db.Add<Team>(x => { x.Id = 20; x.Name = "Club"; });
            _db.Add<Team>(x => { x.Id = 21; x.Name = "Other"; });
            _db.Add<TeamMember>(x => { x.Id = ++_id; x.TeamId = 20; x.MemberId = 7; });
            _db.Add<TeamMember>(x => { x.Id = ++_id; x.TeamId = 21; x.MemberId = 1; });
            // Team 20 holds 12 although the rider has no link to it, and team 21 also holds 12, so
            // member filtering and team filtering show up separately.
            foreach (var (team, workout) in new[] { (20, 11), (20, 15), (20, 12), (21, 12) })
                _db.Add<TeamWorkout>(x => { x.Id = ++_id; x.TeamId = team; x.WorkoutId = workout; });

            _db.Add<PlanCategory>(x => { x.Id = 30; x.Name = "Base"; });
            _db.Add<PlanCategory>(x => { x.Id = 31; x.Name = "Build"; });
            // Plan 42 gets no weeks or workouts; category 31 still has to return it.
            foreach (var (plan, category) in new[] { (40, 30), (41, 31), (42, 31) })
                _db.Add<Plan>(x => { x.Id = plan; x.CategoryId = category; x.Name = "Plan " + plan; });
            // Week 2 goes in before week 1, so the ordered results below show sorting rather than
            // insertion order.
            foreach (var (plan, week) in new[] { (40, 2), (40, 1), (41, 1) })
                _db.Add<PlanWeek>(x => { x.Id = ++_id; x.PlanId = plan; x.Week = week; });
            // Only workout 10 gets a plan Tss (55); the others stay null, which the plan details
            // report through HasPrescribedValues.
            foreach (var (plan, week, day, workout) in new[] { (40, 2, 1, 13), (40, 1, 3, 10), (40, 1, 1, 15), (41, 1, 1, 11) })
                _db.Add<PlanWorkout>(x => { x.Id = ++_id; x.PlanId = plan; x.Week = week; x.DayOfWeek = day; x.WorkoutId = workout; x.Tss = workout == 10 ? 55 : (double?)null; });

            // Workout 10 has a tag with a sort order, and WorkoutHasProgressions reports true for
            // it; workout 11's tag has a null sort order, and it reports false.
            _db.Add<WorkoutWorkoutTag>(x => { x.Id = ++_id; x.WorkoutId = 10; x.WorkoutTagId = 5; x.SortOrder = 1; });
            _db.Add<WorkoutWorkoutTag>(x => { x.Id = ++_id; x.WorkoutId = 11; x.WorkoutTagId = 6; x.SortOrder = null; });
            // Added rows are written only on Commit.
            _db.UnitOfWork.Commit();
        }

        public void Dispose() => _db.Dispose();

        private void Workout(int id, string name) =>
            _db.Add<Workout>(x => { x.Id = id; x.MemberId = 1; x.Name = name; x.Tss = id; x.IntensityFactor = 0.7; });

        /// <summary>
        /// Sorted so that each comparison ignores the order a query returns.
        /// </summary>
        private static int[] Ids(System.Collections.Generic.IEnumerable<Workout> workouts) => workouts.Select(x => x.Id).OrderBy(x => x).ToArray();

        [Fact]
        public void MembersWorkoutsAndFavourites()
        {
            var workouts = _db.Get<IWorkoutRepository>();

            // 12 (member 1's link) and 14 (no link at all) are left out.
            Assert.Equal(new[] { 10, 11, 13, 15, 16 }, Ids(workouts.Get(_rider)));
            Assert.Equal(new[] { 16 }, Ids(workouts.Get(_rider, x => x.IsCustom)));
            Assert.Equal(new[] { 10, 13 }, Ids(workouts.GetFavorities(_rider)));
            // The predicate narrows the favourites 10 "Ramp" and 13 "Ramp +3" to 13.
            Assert.Equal(new[] { 13 }, Ids(workouts.GetFavorities(_rider, x => x.Name.StartsWith("Ramp +"))));
            // The missing id 99 is skipped, not reported.
            Assert.Equal(new[] { 10, 15 }, Ids(_db.Get<WorkoutRepository>().FindAll(new[] { 10, 15, 99 })));
            Assert.Equal("Spin", _db.Get<WorkoutRepository>().GetById(15).Name);
        }

        [Fact]
        public void SingleRefusesASecondMatchAndUnsupportedOperatorsAreRefused()
        {
            var workouts = _db.Container.Query<Workout>();

            Assert.Equal("Spin", workouts.Single(x => x.Id == 15).Name);
            // No match gives null.
            Assert.Null(workouts.SingleOrDefault(x => x.Id == 99));
            // The steps run through reflection, which wraps what they throw.
            Assert.IsType<System.InvalidOperationException>(Assert.Throws<System.Reflection.TargetInvocationException>(() => workouts.Single(x => x.MemberId == 1)).InnerException);
            Assert.IsType<System.InvalidOperationException>(Assert.Throws<System.Reflection.TargetInvocationException>(() => workouts.SingleOrDefault(x => x.MemberId == 1)).InnerException);
            // The provider rejects ThenBy once ToList runs the query.
            Assert.Throws<System.NotSupportedException>(() => workouts.OrderBy(x => x.MemberId).ThenBy(x => x.Name).ToList());
        }

        [Fact]
        public void TeamsAndTheirWorkouts()
        {
            var teams = _db.Get<ITeamRepository>().Get(_rider);
            var workouts = _db.Get<IWorkoutRepository>();

            Assert.Equal(new[] { 20 }, teams.Select(x => x.Id));
            // Team 20's workouts are narrowed to the rider's own: 12 is in the team but not linked
            // to the rider.
            Assert.Equal(new[] { 11, 15 }, Ids(workouts.Get(_rider, teams[0], null)));
            Assert.Equal(new[] { 15 }, Ids(workouts.Get(_rider, teams[0], x => x.Name == "Spin")));
            Assert.Equal(new[] { 11, 15 }, Ids(workouts.GetAssociatedWithTeams(_rider, null)));
            // The raw team links ignore the member, so 12 shows up here; team 21's link does not.
            Assert.Equal(new[] { 11, 12, 15 }, _db.Get<ITeamWorkoutRepository>().FindAll(teams).Select(x => x.WorkoutId).OrderBy(x => x));
        }

        [Fact]
        public void PlansWeeksAndWorkouts()
        {
            var plans = _db.Get<IPlanRepository>();
            var plan = plans.FindAll(new[] { new PlanCategory { Id = 30 } }).Single();

            Assert.Equal(new[] { 41, 42 }, plans.FindAll(new[] { new PlanCategory { Id = 31 } }).Select(x => x.Id).OrderBy(x => x));
            Assert.Equal(new[] { 1, 2 }, _db.Get<IPlanWeekRepository>().FindAll(new[] { plan }).Select(x => x.Week).OrderBy(x => x));
            Assert.Equal(new[] { 10, 13, 15 }, _db.Get<IPlanWorkoutRepository>().FindAll(new[] { plan }).Select(x => x.WorkoutId).OrderBy(x => x));
            // The projection comes back in week and then day order: 15 (1/1), 10 (1/3), 13 (2/1),
            // although they were inserted differently.
            Assert.Equal(new[] { "15:1/1", "10:1/3", "13:2/1" },
                _db.Get<IWorkoutRepository>().Get(_rider, plan, null, (w, pw) => $"{w.Id}:{pw.Week}/{pw.DayOfWeek}"));

            var details = plans.GetPlanDetailsById(40);
            Assert.Equal("Plan 40", details.Plan.Name);
            Assert.Equal(new[] { 1, 2 }, details.Weeks.Select(x => x.Week));
            Assert.Equal(new[] { "Spin", "Ramp", "Ramp +3" }, details.Workouts.Select(x => x.Name));
            // Only Ramp, at index 1, carries a plan Tss.
            Assert.Equal(new[] { false, true, false }, details.Workouts.Select(x => x.HasPrescribedValues));
            Assert.Equal(55, details.Workouts[1].Tss);
            // An unknown plan id gives null rather than throwing.
            Assert.Null(plans.GetPlanDetailsById(99));
        }

        [Fact]
        public void WorkoutVariantsAndProgressions()
        {
            var variants = _db.Get<IGetWorkoutVariantsByIdQuery>();
            var progressions = _db.Get<IGetWorkoutProgressionsQuery>();

            var all = variants.Execute(11);
            // The family of 11, with modifiers read from the name suffixes and sorted from highest
            // to lowest; 14 is not part of it.
            Assert.Equal(new[] { 13, 11, 10, 12 }, all.Select(x => x.Entity.Id));
            Assert.Equal(new[] { 3, 1, 0, -2 }, all.Select(x => x.Modifier));
            // The requested workout 11 itself is left out of this order.
            Assert.Equal(new[] { 10, 13, 12 }, variants.GetVariantsInPresentationOrder(11).Select(x => x.Id));
            // A workout outside any family returns only itself, and an unknown id returns nothing.
            Assert.Equal(new[] { 16 }, variants.Execute(16).Select(x => x.Entity.Id));
            Assert.Empty(variants.Execute(99));

            Assert.True(progressions.WorkoutHasProgressions(10));
            Assert.False(progressions.WorkoutHasProgressions(11));
        }
    }
}
