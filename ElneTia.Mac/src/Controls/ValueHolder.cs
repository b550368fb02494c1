/*
 * NSObject subclasses that each carry a single managed value, either untyped or of type T.
 */
using Foundation;

namespace ElneTia.Mac.Controls
{
	public class ValueHolder : NSObject
	{
		public object Value { get; set; }
	}

	public class ValueHolder<T> : NSObject
	{
		public T Value { get; set; }
	}
}
