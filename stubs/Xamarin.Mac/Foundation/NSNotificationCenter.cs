// Stand-in for Foundation.NSNotificationCenter: delivers posted notifications to the observers registered for them,
// on the posting thread.
using System;
using System.Collections.Generic;
using System.Reflection;
using ObjCRuntime;

namespace Foundation
{
	public class NSNotificationCenter : NSObject
	{
		sealed class Observer : NSObject
		{
			public string Name;
			public NSObject Sender;
			public Action<NSNotification> Handler;
		}

		readonly List<Observer> observers = new List<Observer>();

		public static NSNotificationCenter DefaultCenter { get; } = new NSNotificationCenter();

		public NSObject AddObserver(NSString aName, Action<NSNotification> notify, NSObject fromObject = null)
		{
			var observer = new Observer { Name = aName, Sender = fromObject, Handler = notify };
			lock (observers)
				observers.Add(observer);
			return observer;
		}

		/// <summary>Calls the observer's method exported under the selector, with the notification as its argument.</summary>
		public void AddObserver(NSObject observer, Selector aSelector, NSString aName, NSObject anObject)
		{
			// An unmatched selector makes each delivery do nothing here; the real send raises an
			// unrecognized-selector exception.
			var method = FindExport(observer.GetType(), aSelector.Name);
			var entry = new Observer
			{
				Name = aName,
				Sender = anObject,
				Handler = n => method?.Invoke(observer, method.GetParameters().Length == 0 ? null : new object[] { n }),
			};
			// This list keeps the observer alive; the real center holds no strong reference to it.
			lock (observers)
				observers.Add(entry);
		}

		public void PostNotificationName(string aName, NSObject anObject)
		{
			var notification = new NSNotification(aName, anObject);
			List<Observer> targets;
			lock (observers)
				targets = observers.FindAll(o => (o.Name == null || o.Name == aName) && (o.Sender == null || o.Sender == anObject));
			foreach (var o in targets)
				o.Handler(notification);
		}

		static MethodInfo FindExport(Type type, string selector)
		{
			for (; type != null; type = type.BaseType)
				foreach (var m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.GetCustomAttribute<ExportAttribute>()?.Selector == selector)
						return m;
			return null;
		}
	}
}
