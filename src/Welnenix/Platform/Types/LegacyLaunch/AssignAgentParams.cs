/*
 * Behaviorless holder of a user, a task and a due date.
 */
using System;

namespace Welnenix.Platform.Types.LegacyLaunch
{
	public class AssignAgentParams
	{
		public string User;
		public string Task;
		public DateTime DueDate;
	}
}
