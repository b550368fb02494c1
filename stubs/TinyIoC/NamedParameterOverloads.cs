// Stand-in for TinyIoC's NamedParameterOverloads: constructor arguments by name, handed to factory delegates.
using System.Collections.Generic;

namespace TinyIoC
{
	public sealed class NamedParameterOverloads : Dictionary<string, object>
	{
	}
}
