// Stands in for the older ReactiveUI marker of views that take part in activation.
namespace ReactiveUI
{
	public interface IActivatable : IActivatableView
	{
	}
}
