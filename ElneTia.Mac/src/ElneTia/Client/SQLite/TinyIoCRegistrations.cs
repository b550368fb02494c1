/*
 * Wires the local SQLite storage into a TinyIoC container. It registers a shared change list and
 * unit of work, one singleton repository per stored entity, two singleton queries, and the
 * database container itself, which is built from services already registered and then opened. Each
 * repository is registered once as its concrete type, and every other name for it resolves to that
 * instance, so all consumers of an entity share one repository.
 */
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Domain.Client.SQLite;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.SQLite;
using ElneTia.UnitOfWork;
using TinyIoC;

namespace ElneTia.Client.SQLite
{
    /// <summary>
    /// Registers the local database: its container, the unit of work, a repository for each stored
    /// class and the queries over them.
    /// </summary>
    public static class TinyIoCRegistrations
    {
        /// <summary>
        /// Repositories are singletons, so the changes each one queues reach the one unit of work.
        /// Each is reachable as itself, its own interface, and the ICan interfaces of its entity.
        /// </summary>
        public static void RegisterUnitOfWorkAndRepositories(TinyIoCContainer container)
        {
            // The change list and unit of work are singletons, so every resolve from this
            // container gets the same pair.
            container.Register<IChangeList, ChangeList>().AsSingleton();
            container.Register<IUnitOfWork, ElneTia.SQLite.UnitOfWork>().AsSingleton();

            RegisterRepository<Member, MemberRepository>(container);
            // Entities with no repository class of their own use the generic RepositoryInt.
            RegisterRepository<MemberWorkout, global::ElneTia.Domain.Client.SQLite.RepositoryInt<MemberWorkout>>(container);
            RegisterRepository<Plan, PlanRepository>(container);
            // The factory resolves the concrete singleton, so IPlanRepository and PlanRepository
            // are one instance; a separate type mapping would give IPlanRepository its own
            // PlanRepository.
            container.Register<IPlanRepository>((c, p) => c.Resolve<PlanRepository>());
            RegisterRepository<PlanCategory, global::ElneTia.Domain.Client.SQLite.RepositoryInt<PlanCategory>>(container);
            RegisterRepository<PlanWeek, PlanWeekRepository>(container);
            container.Register<IPlanWeekRepository>((c, p) => c.Resolve<PlanWeekRepository>());
            RegisterRepository<PlanWorkout, PlanWorkoutRepository>(container);
            container.Register<IPlanWorkoutRepository>((c, p) => c.Resolve<PlanWorkoutRepository>());
            RegisterRepository<Team, TeamRepository>(container);
            container.Register<ITeamRepository>((c, p) => c.Resolve<TeamRepository>());
            RegisterRepository<TeamMember, global::ElneTia.Domain.Client.SQLite.RepositoryInt<TeamMember>>(container);
            RegisterRepository<TeamWorkout, TeamWorkoutRepository>(container);
            container.Register<ITeamWorkoutRepository>((c, p) => c.Resolve<TeamWorkoutRepository>());
            RegisterRepository<Workout, WorkoutRepository>(container);
            container.Register<IWorkoutRepository>((c, p) => c.Resolve<WorkoutRepository>());
            RegisterRepository<WorkoutRecord, WorkoutRecordRepository>(container);
            RegisterRepository<WorkoutWorkoutTag, global::ElneTia.Domain.Client.SQLite.RepositoryInt<WorkoutWorkoutTag>>(container);
            RegisterRepository<WorkoutInterval, global::ElneTia.Domain.Client.SQLite.RepositoryInt<WorkoutInterval>>(container);
            RegisterRepository<WorkoutText, global::ElneTia.Domain.Client.SQLite.RepositoryInt<WorkoutText>>(container);
            RegisterRepository<WorkoutTag, global::ElneTia.Domain.Client.SQLite.RepositoryInt<WorkoutTag>>(container);
            RegisterRepository<PlannedActivity, global::ElneTia.Domain.Client.SQLite.RepositoryInt<PlannedActivity>>(container);
            RegisterRepository<Annotation, global::ElneTia.Domain.Client.SQLite.RepositoryInt<Annotation>>(container);
            RegisterRepository<Account, global::ElneTia.Domain.Client.SQLite.RepositoryInt<Account>>(container);
            // PairedDevice ids are strings, as DevicePersistence creates them from a string id, so
            // this entity takes RepositoryString.
            RegisterRepository<PairedDevice, global::ElneTia.Domain.Client.SQLite.RepositoryString<PairedDevice>>(container);
            RegisterRepository<Trainer, global::ElneTia.Domain.Client.SQLite.RepositoryInt<Trainer>>(container);
        }

        /// <summary>
        /// Both queries are singletons, so one instance of each serves every resolve.
        /// </summary>
        public static void RegisterQueries(TinyIoCContainer container)
        {
            container.Register<IGetWorkoutVariantsByIdQuery, GetWorkoutVariantsByIdQuery>().AsSingleton();
            container.Register<IGetWorkoutProgressionsQuery, GetWorkoutProgressionsQuery>().AsSingleton();
        }

        /// <summary>
        /// Creates the container for the database file, registers it, and opens the database,
        /// creating or evolving its schema.
        /// </summary>
        public static void InstantiateAndRegisterSqliteContainer(TinyIoCContainer container, string databaseFilePath)
        {
            // ISchemaEvolver, IAppDataInitializationService and IFileLogger must already be
            // registered, because they are resolved here to build the container.
            var sqliteContainer = new Container(
                container.Resolve<ISchemaEvolver>(),
                databaseFilePath,
                container.Resolve<IAppDataInitializationService>(),
                container.Resolve<IFileLogger>());
            // The container is registered before setup runs, so it stays resolvable even if
            // EnsureDatabaseIsSetup then throws; that exception reaches the caller.
            container.Register(sqliteContainer);
            sqliteContainer.EnsureDatabaseIsSetup();
        }

        /// <summary>
        /// The constraint requires the repository to implement all four capability interfaces for
        /// its entity, so a class lacking any of them fails to compile here.
        /// </summary>
        private static void RegisterRepository<TEntity, TRepository>(TinyIoCContainer container)
            where TRepository : class, ICanQueryByLinq<TEntity>, ICanCreate<TEntity>, ICanSave<TEntity>, ICanDelete<TEntity>
        {
            container.Register<TRepository>().AsSingleton();
            // Each capability resolves the concrete singleton: asking for ICanSave<Workout> and
            // for ICanQueryByLinq<Workout> yields the same WorkoutRepository, so a save and a
            // later query go through one instance.
            container.Register<ICanQueryByLinq<TEntity>>((c, p) => c.Resolve<TRepository>());
            container.Register<ICanCreate<TEntity>>((c, p) => c.Resolve<TRepository>());
            container.Register<ICanSave<TEntity>>((c, p) => c.Resolve<TRepository>());
            container.Register<ICanDelete<TEntity>>((c, p) => c.Resolve<TRepository>());
        }
    }
}
