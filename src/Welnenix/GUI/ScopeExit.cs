using System;

namespace Welnenix.GUI
{
	/// <summary>
	/// Runs one action now and the other when disposed.
	/// </summary>
	public class ScopeExit : IDisposable
	{
		private Action OnExit;

		public ScopeExit(Action onEnter, Action onExit)
		{
			OnExit = onExit;
			onEnter?.Invoke();
		}

		public void Dispose()
		{
			var onExit = OnExit;
			// Cleared before the call, so a second Dispose never runs the exit action again.
			OnExit = null;
			onExit?.Invoke();
		}
	}
}
