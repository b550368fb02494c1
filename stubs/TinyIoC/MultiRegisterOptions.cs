// Stand-in for TinyIoC's MultiRegisterOptions: sets the lifetime of each registration RegisterMultiple made.
using System.Collections.Generic;
using System.Linq;

namespace TinyIoC
{
	/// <summary>
	/// Applies one lifetime to each registration it holds and returns itself for chaining.
	/// </summary>
	public sealed class MultiRegisterOptions
	{
		private readonly RegisterOptions[] _options;

		internal MultiRegisterOptions(IEnumerable<RegisterOptions> options)
		{
			_options = options.ToArray();
		}

		public MultiRegisterOptions AsSingleton()
		{
			foreach (var option in _options)
			{
				option.AsSingleton();
			}

			return this;
		}

		public MultiRegisterOptions AsMultiInstance()
		{
			foreach (var option in _options)
			{
				option.AsMultiInstance();
			}

			return this;
		}
	}
}
