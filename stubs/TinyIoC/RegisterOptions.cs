// Stand-in for TinyIoC's RegisterOptions: sets the lifetime of the registration just made.
namespace TinyIoC
{
	public sealed class RegisterOptions
	{
		private readonly TinyIoCContainer.Registration _registration;

		internal RegisterOptions(TinyIoCContainer.Registration registration)
		{
			_registration = registration;
		}

		public RegisterOptions AsSingleton()
		{
			_registration.SetSingleton(true);
			return this;
		}

		public RegisterOptions AsMultiInstance()
		{
			_registration.SetSingleton(false);
			return this;
		}
	}
}
