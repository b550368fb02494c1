// Stand-in for CoreGraphics.CGEventSource: when input events last happened. The stand-in host notes each event it
// delivers (Noted); before any, the time counts from the start of the program.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CoreGraphics
{
	public class CGEventSource
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static readonly Dictionary<CGEventType, TimeSpan> last = new Dictionary<CGEventType, TimeSpan>();

		/// <summary>Called by the stand-in host when it delivers an event of the type.</summary>
		internal static void Noted(CGEventType type)
		{
			lock (last)
				last[type] = clock.Elapsed;
		}

		public static double GetSecondsSinceLastEventType(CGEventSourceStateID stateID, CGEventType eventType)
		{
			lock (last)
				return (clock.Elapsed - (last.TryGetValue(eventType, out var at) ? at : TimeSpan.Zero)).TotalSeconds;
		}
	}
}
