/*
 * Owns one SQLite connection, which is opened on first use, and moves most database work onto a
 * single EventLoopScheduler thread while the calling thread blocks until that work ends. On
 * opening, it records whether the file already exists, lets the initialization service prepare the
 * path, and passes the new connection and that flag to the schema evolver. Insert, Update, Delete,
 * Execute, Table and the transaction calls all go through that scheduler, so they run one at a
 * time in the order they were queued. A per-type cache of weak entity managers, built by
 * reflection, backs Manage and ManageAll.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using SQLite;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Attributes;
using ElneTia.Utilities;

namespace ElneTia.SQLite
{
	[Preserve(AllMembers = true)]
	public class Container : IDisposable
	{
		private readonly string _databaseFilePath;
		private readonly IAppDataInitializationService _appDataInitializationService;
		private readonly FileLogWriter _logger;

		/// <summary>
		/// Keyed by entity type. Only types that implement IEntity with an int, long, string or
		/// Guid key get an entry, and GetEntityManager locks this dictionary while it reads and
		/// fills it.
		/// </summary>
		private readonly Dictionary<Type, IWeakEntityManager> _entityManagers = new Dictionary<Type, IWeakEntityManager>();

		private readonly EventLoopScheduler _eventLoopScheduler;

		private bool _disposed;

		private SQLiteConnection _connection;

		/// <summary>
		/// The getter runs on whichever thread touches it. Calls such as
		/// ScheduleDbAction(Connection.Insert, entity) read it on the caller's thread while
		/// building the delegate, so lazy setup happens there and not on the scheduler thread.
		/// </summary>
		private SQLiteConnection Connection
		{
			get
			{
				GuardDisposed();

				if (_connection != null)
				{
					return _connection;
				}

				EnsureDatabaseIsSetup();

				return _connection;
			}

			set { _connection = value; }
		}

		public Container(ISchemaEvolver evolver, string databaseFilePath, IAppDataInitializationService appDataInitializationService, IFileLogger logger)
		{
			if (evolver == null)
			{
				throw new ArgumentNullException("evolver");
			}

			if (appDataInitializationService == null)
			{
				throw new ArgumentNullException("appDataInitializationService");
			}

			if (logger == null)
			{
				throw new ArgumentNullException("logger");
			}

			_eventLoopScheduler = new EventLoopScheduler();
			
			_logger = new FileLogWriter(logger, GetType());

			Evolver = evolver;
			_databaseFilePath = databaseFilePath ?? throw new ArgumentNullException(nameof(databaseFilePath));
			_appDataInitializationService = appDataInitializationService;
		}

		/// <summary>
		/// The finalizer passes false, which returns at once, so finalization never touches the
		/// connection.
		/// </summary>
		~Container()
		{
			Dispose(false);
		}

		public void EnsureDatabaseIsSetup()
		{
			if (_connection != null)
			{
				return;
			}

			var databasePath = _databaseFilePath;
			// Existence is read before CheckAndInitialize runs, so the flag passed to Evolve
			// reflects the file as it was before initialization.
			var databaseExists = new FileInfo(databasePath).Exists;
			_appDataInitializationService.CheckAndInitialize(databasePath);

			var conn = new SQLiteConnection(databasePath, true);

			Evolver.Evolve(conn, databaseExists);

			// The connection is stored only after Evolve returns, so if evolution throws, the next
			// access repeats the whole setup.
			Connection = conn;
		}

		public ISchemaEvolver Evolver { get; }

		/// <summary>
		/// Runs on the scheduler thread, so the answer reflects every action queued ahead of it.
		/// </summary>
		public bool IsInTransaction => ScheduleDbAction(() => {
			return Connection.IsInTransaction;
		});

		public int Delete<T>(T entity)
		{
			try
			{
				GuardDisposed();
				// The entity overload rethrows SQLite errors on this thread, so this catch can log
				// the entity's properties before rethrowing.
				return ScheduleDbAction(Connection.Delete, entity);
			}
			catch (SQLiteException sqlex)
			{
				HandleException(sqlex, entity, "delete");
				throw;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposing)
			{
				return;
			}

			// Set first, so any later public call, and the Connection getter, throws
			// ObjectDisposedException.
			_disposed = true;

			if (_connection == null) return;

			// Once _disposed is set no caller can end an open transaction, so a rollback is queued
			// behind any commit already queued; it does nothing if that commit ends the transaction.
			if (_connection.IsInTransaction) ScheduleDbAction(_connection.Rollback);

			// cant dispose while in a transaction
			while (_connection.IsInTransaction)
			{
				// Polled every 50 ms from the disposing thread; the transaction ends when the
				// queued commit or rollback runs on the scheduler thread.
				Thread.Sleep(50);
			}

			_connection.Dispose();
		}

		public int Execute(string command, params object[] args)
		{
			GuardDisposed();
			int result = 0;
			ExceptionDispatchInfo error = null;

			// Scheduled the same way as the helpers below, but a failure logs the command text and
			// arguments. The captured exception is then rethrown on the caller's thread with its
			// original stack trace.
			var waiter = new ManualResetEventSlim();

			Action later =
				() =>
				{
					try
					{
						result = Connection.Execute(command, args);
					}
					catch (SQLiteException sqlex)
					{
						HandleException(sqlex, "Execute", $"command: [{command}], args: [{string.Join(",", args)}]");
						error = ExceptionDispatchInfo.Capture(sqlex);
					}
					finally
					{
						waiter.Set();
					}
				};
			_eventLoopScheduler.Schedule(later);

			waiter.Wait();

			error?.Throw();

			return result;
		}

		private void GuardDisposed()
		{
			if (_disposed)
			{
				throw new ObjectDisposedException(GetType().Name);
			}
		}

		public int Insert<T>(T entity)
		{
			try
			{
				GuardDisposed();
				return ScheduleDbAction(Connection.Insert, entity);
			}
			catch (SQLiteException sqlex)
			{
				HandleException(sqlex, entity, "insert");
				throw;
			}
		}

		public T Manage<T>(T entity)
		{
			GuardDisposed();

			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}
			
			var manager = GetEntityManager<T>() as IWeakEntityManager<T>;

			return manager == null ? entity : manager.Ensure(entity);
		}

		public IEnumerable<T> ManageAll<T>(IEnumerable<T> entities)
		{
			GuardDisposed();

			if (entities == null)
			{
				throw new ArgumentNullException("entities");
			}

			var manager = GetEntityManager<T>() as IWeakEntityManager<T>;
			// The manager is resolved now, but Ensure runs lazily as the result is enumerated, and
			// again on every enumeration.
			return entities.Select(
				e => manager == null ? e : manager.Ensure(e));
		}

		public IQueryable<T> Query<T>() where T : class, new()
		{
			GuardDisposed();
			return new Queryable<T>(new QueryProvider(this));
		}

		private IWeakEntityManager GetEntityManager<T>()
		{
			var type = typeof(T);
			lock (_entityManagers)
			{
				if (_entityManagers.ContainsKey(type))
				{
					return _entityManagers[type];
				}

				IWeakEntityManager entityManager = null;

				// SingleOrDefault needs exactly one method named CreateEntityManager on Container;
				// an overload with that name would make it throw.
				var method =
					(from m in typeof(Container).GetRuntimeMethods()
					 where m.Name == "CreateEntityManager"
					 select m).SingleOrDefault();
				if (null != method)
				{
					// The key types are checked in the order int, long, string, Guid, and the
					// first one the entity implements wins.
					if (typeof(IEntity<int>).GetTypeInfo().IsAssignableFrom(type.GetTypeInfo()))
					{
						entityManager = (IWeakEntityManager)method.MakeGenericMethod(type, typeof(int)).Invoke(this, null);
					}
					else if (typeof(IEntity<long>).GetTypeInfo().IsAssignableFrom(type.GetTypeInfo()))
					{
						entityManager = (IWeakEntityManager)method.MakeGenericMethod(type, typeof(long)).Invoke(this, null);
					}
					else if (typeof(IEntity<string>).GetTypeInfo().IsAssignableFrom(type.GetTypeInfo()))
					{
						entityManager = (IWeakEntityManager)method.MakeGenericMethod(type, typeof(string)).Invoke(this, null);
					}
					else if (typeof(IEntity<Guid>).GetTypeInfo().IsAssignableFrom(type.GetTypeInfo()))
					{
						entityManager = (IWeakEntityManager)method.MakeGenericMethod(type, typeof(Guid)).Invoke(this, null);
					}
				}

				// A null result is not cached, so unmanaged types repeat the reflection lookup on
				// every call.
				if (entityManager != null)
				{
					_entityManagers.Add(type, entityManager);
				}
				return entityManager;
			}
		}

		private IWeakEntityManager CreateEntityManager<T, TKey>() where T : class, IEntity<TKey>
		{
			return new WeakEntityManager<T, TKey>();
		}

		public TableQuery<T> Table<T>() where T : class, new()
		{
			GuardDisposed();
			return ScheduleDbAction(Connection.Table<T>);
		}

		public void XDeleteAllRowsFromAllTables()
		{
			GuardDisposed();
			// Managers are purged before the rows are deleted. The deletes run directly on the
			// calling thread, inside one transaction over every table mapping the connection
			// holds.
			foreach (var manager in _entityManagers.Values)
			{
				manager.PurgeAll();
			}
			Connection.RunInTransaction(() => {
				foreach (var tableMapping in Connection.TableMappings)
				{
					Connection.DeleteAll(tableMapping);
				}
			});
		}
		
		public int Update<T>(T entity)
		{
			try
			{
				GuardDisposed();

				return ScheduleDbAction(Connection.Update, entity);
			}
			catch (SQLiteException sqlex)
			{
				HandleException(sqlex, entity, "update");
				throw;
			}
		}

		private void HandleException<T>(SQLiteException sqlEx, T entity, string action)
		{
			_logger.WriteLine(
				$"Exception of type '{sqlEx.GetType().Name}' occurred during '{action}' for object of type '{typeof (T)}' with result '{sqlEx.Result}'");
			_logger.WriteLine($"{sqlEx}");

			try
			{
				// Retrieve the contents of the object for debugging out-of-range exception errors
				var properties = new StringBuilder();

				// A null entity makes GetType throw here. That error, like a failing getter, is
				// caught and logged here instead of escaping.
				foreach (var prop in entity.GetType().GetProperties().Where(p => p.CanRead))
				{
					properties.AppendLine($"{prop.Name}:{prop.GetValue(entity)}");
				}

				_logger.WriteLine($"{properties}");
			}
			catch (Exception e)
			{
				_logger.WriteLine($"Exception occured while reading object properties {e}");
			}
		}
		
		private void HandleException(SQLiteException sqlEx, string action, string info = null)
		{
			_logger.WriteLine(
				$"Exception of type '{sqlEx.GetType().Name}' occurred during '{action}' with result '{sqlEx.Result}'");
			_logger.WriteLine($"{sqlEx}");
			_logger.WriteLine(info);
		}

		#region Schedulers for future proofing. We may want to migrate away from thread-based transaction management in the future.

		public void ScheduleDbAction(Action dbAction)
		{
			// The finally block always sets the waiter, so a failing action cannot leave the
			// caller blocked; a null action just releases it.
			var waiter = new ManualResetEventSlim();

			Action later =
				() =>
				{
					try
					{
						dbAction?.Invoke();
					}
					catch (SQLiteException sqlex)
					{
						HandleException(sqlex, dbAction?.GetType().Name);
						throw;
					}
					finally
					{
						waiter.Set();
					}
				};
			_eventLoopScheduler.Schedule(later);

			waiter.Wait();
		}

		public TResult ScheduleDbAction<TResult>(Func<TResult> dbAction)
		{
			TResult result = default;
			var waiter = new ManualResetEventSlim();

			Action later =
				() =>
				{
					try
					{
						result = dbAction.Invoke();
					}
					catch (SQLiteException sqlex)
					{
						HandleException(sqlex, dbAction.GetType().Name, $"Result type: {typeof(TResult)}");
						throw;
					}
					finally
					{
						waiter.Set();
					}
				};
			_eventLoopScheduler.Schedule(later);

			waiter.Wait();

			return result;
		}

		/// <summary>
		/// Unlike the two overloads above, this one captures a SQLiteException and rethrows it on
		/// the calling thread through ExceptionDispatchInfo, keeping the original stack trace.
		/// Insert, Update and Delete rely on this to catch it.
		/// </summary>
		public TResult ScheduleDbAction<TResult, TEntity>(Func<object, TResult> dbAction, TEntity entity)
		{
			TResult result = default;
			ExceptionDispatchInfo error = null;
			var waiter = new ManualResetEventSlim();

			Action later =
				() =>
				{
					try
					{
						result = dbAction.Invoke(entity);
					}
					catch (SQLiteException sqlex)
					{
						HandleException(sqlex, entity, dbAction.GetType().Name);
						error = ExceptionDispatchInfo.Capture(sqlex);
					}
					finally
					{
						waiter.Set();
					}
				};
			_eventLoopScheduler.Schedule(later);

			waiter.Wait();

			error?.Throw();

			return result;
		}

		#endregion

		#region Schedule Begin/Commit/Rollback

		/// <summary>
		/// These are queued on the same scheduler thread as the other scheduled actions, so a
		/// transaction begun here covers the actions queued after it until Commit or Rollback runs.
		/// </summary>
		public void BeginTransaction()
		{
			ScheduleDbAction(Connection.BeginTransaction);
		}

		public void Commit()
		{
			ScheduleDbAction(Connection.Commit);
		}

		public void Rollback()
		{
			ScheduleDbAction(Connection.Rollback);
		}

		#endregion
	}
}
