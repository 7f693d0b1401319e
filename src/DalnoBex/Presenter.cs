using System.Threading.Tasks;

namespace DalnoBex
{
	/// <summary>
	/// Base of the presenters; the view factory pairs each with its view.
	/// </summary>
	public abstract class Presenter
	{
		public IView View { get; set; }

		internal virtual Task OnViewCreatedAsync()
		{
			return Task.FromResult(0);
		}

		public virtual bool OnViewClosing(ViewFactory.ModalResult res)
		{
			return true;
		}

		public virtual void OnViewClosed()
		{
		}
	}
}
