using System.Windows.Forms;

namespace DalnoBex
{
	/// <summary>
	/// What a presenter may ask of its view.
	/// </summary>
	public interface IView
	{
		void Close();
		void Close(ViewFactory.ModalResult res);
		void SetBusy(bool busy);
		bool Focus();
		Form Form { get; }
	}
}
