// Stand-in for TinyIoC's TinyIoCContainer: registrations by type and name (type, instance, factory delegate,
// open generic, several at once) and resolution with constructor injection through the greediest constructor
// whose parameters can all be resolved. Concrete classes resolve without being registered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TinyIoC
{
	public sealed class TinyIoCContainer
	{
		private readonly Dictionary<(Type, string), Registration> _registrations = new Dictionary<(Type, string), Registration>();

		public static TinyIoCContainer Current { get; } = new TinyIoCContainer();

		public RegisterOptions Register<TRegister>() => Register(typeof(TRegister), typeof(TRegister));

		public RegisterOptions Register<TRegister, TImplementation>() where TImplementation : TRegister =>
			Register(typeof(TRegister), typeof(TImplementation));

		public RegisterOptions Register<TRegister>(TRegister instance) =>
			Add(typeof(TRegister), string.Empty, new Registration((object)instance));

		public RegisterOptions Register<TRegister, TImplementation>(TImplementation instance) where TImplementation : TRegister =>
			Add(typeof(TRegister), string.Empty, new Registration((object)instance));

		/// <summary>
		/// The factory is always handed a new, empty NamedParameterOverloads in this stub, because
		/// Resolve here takes no overloads; TinyIoC instead passes on the overloads given to
		/// Resolve.
		/// </summary>
		public RegisterOptions Register<TRegister>(Func<TinyIoCContainer, NamedParameterOverloads, TRegister> factory, string name = "") =>
			Add(typeof(TRegister), name, new Registration(c => factory(c, new NamedParameterOverloads())));

		/// <summary>
		/// Also takes open generic types, e.g. (typeof(IList&lt;&gt;), typeof(List&lt;&gt;)): each closed type is
		/// then built from them when first resolved.
		/// </summary>
		public RegisterOptions Register(Type registerType, Type implementationType) =>
			Register(registerType, implementationType, string.Empty);

		/// <summary>
		/// Each type is registered under its full name, so ResolveAll returns one of each.
		/// </summary>
		public MultiRegisterOptions RegisterMultiple<TRegister>(IEnumerable<Type> implementationTypes) =>
			new MultiRegisterOptions(implementationTypes.Select(t => Register(typeof(TRegister), t, t.FullName)).ToArray());

		public T Resolve<T>() => (T)Resolve(typeof(T));

		public object Resolve(Type type)
		{
			var registration = Find(type, string.Empty);
			if (registration != null)
			{
				return registration.Get(this);
			}

			if (IsEnumerable(type))
			{
				return ResolveAll(type.GetGenericArguments()[0]);
			}

			if (IsConstructible(type))
			{
				return Construct(type);
			}

			// In this stub, a type that cannot be resolved throws InvalidOperationException,
			// unlike TinyIoC, which throws TinyIoCResolutionException.
			throw new InvalidOperationException("Unable to resolve type: " + type.FullName);
		}

		public IEnumerable<T> ResolveAll<T>() => ResolveAll(typeof(T)).Cast<T>().ToArray();

		public bool CanResolve(Type type) =>
			Find(type, string.Empty) != null || IsEnumerable(type) || (IsConstructible(type) && GreediestConstructor(type) != null);

		private IEnumerable ResolveAll(Type type)
		{
			Registration[] registrations;
			lock (_registrations)
			{
				registrations = _registrations.Where(r => r.Key.Item1 == type).Select(r => r.Value).ToArray();
			}

			var all = Array.CreateInstance(type, registrations.Length);
			for (var i = 0; i < registrations.Length; i++)
			{
				all.SetValue(registrations[i].Get(this), i);
			}

			return all;
		}

		private RegisterOptions Register(Type registerType, Type implementationType, string name)
		{
			// Interfaces and abstract classes default to one shared instance, concrete classes to a
			// new instance on every resolve.
			var singleton = registerType.IsInterface || registerType.IsAbstract;
			return Add(registerType, name, new Registration(implementationType, singleton));
		}

		private RegisterOptions Add(Type registerType, string name, Registration registration)
		{
			lock (_registrations)
			{
				_registrations[(registerType, name ?? string.Empty)] = registration;
			}

			return new RegisterOptions(registration);
		}

		/// <summary>
		/// A closed generic type with no registration of its own is built from an open generic
		/// registration, which is then kept for it.
		/// </summary>
		private Registration Find(Type type, string name)
		{
			lock (_registrations)
			{
				if (_registrations.TryGetValue((type, name), out var registration))
				{
					return registration;
				}

				if (type.IsGenericType && _registrations.TryGetValue((type.GetGenericTypeDefinition(), name), out var open) && open.ImplementationType != null)
				{
					var closed = new Registration(open.ImplementationType.MakeGenericType(type.GetGenericArguments()), open.Singleton);
					_registrations[(type, name)] = closed;
					return closed;
				}

				return null;
			}
		}

		private object Construct(Type type)
		{
			var constructor = GreediestConstructor(type) ?? throw new InvalidOperationException("No constructor of " + type.FullName + " can be resolved.");
			var arguments = constructor.GetParameters()
				.Select(p => CanResolve(p.ParameterType) || !p.HasDefaultValue ? Resolve(p.ParameterType) : p.DefaultValue)
				.ToArray();
			return constructor.Invoke(arguments);
		}

		private ConstructorInfo GreediestConstructor(Type type) =>
			type.GetConstructors()
				.OrderByDescending(c => c.GetParameters().Length)
				.FirstOrDefault(c => c.GetParameters().All(p => p.ParameterType != type && (CanResolve(p.ParameterType) || p.HasDefaultValue)));

		private static bool IsEnumerable(Type type) =>
			type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>);

		private static bool IsConstructible(Type type) =>
			type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type);

		internal sealed class Registration
		{
			private readonly Func<TinyIoCContainer, object> _factory;
			private readonly object _lock = new object();
			private object _instance;
			private bool _hasInstance;

			public Registration(Type implementationType, bool singleton)
			{
				ImplementationType = implementationType;
				Singleton = singleton;
			}

			public Registration(object instance)
			{
				_instance = instance;
				_hasInstance = true;
			}

			public Registration(Func<TinyIoCContainer, object> factory)
			{
				_factory = factory;
			}

			/// <summary>
			/// Null for instance and factory registrations.
			/// </summary>
			public Type ImplementationType { get; }

			public bool Singleton { get; private set; }

			public void SetSingleton(bool singleton)
			{
				if (ImplementationType == null)
				{
					// In this stub, giving an instance or factory registration a lifetime throws
					// InvalidOperationException, where TinyIoC throws
					// TinyIoCRegistrationException.
					throw new InvalidOperationException("Only type registrations take a lifetime.");
				}

				Singleton = singleton;
			}

			public object Get(TinyIoCContainer container)
			{
				if (_factory != null)
				{
					return _factory(container);
				}

				if (!Singleton && !_hasInstance)
				{
					return container.Construct(ImplementationType);
				}

				lock (_lock)
				{
					if (!_hasInstance)
					{
						_instance = container.Construct(ImplementationType);
						_hasInstance = true;
					}

					return _instance;
				}
			}
		}
	}
}
