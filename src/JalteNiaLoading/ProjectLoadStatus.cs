/*
 * Tracks a project's load status, starting at None. NotifyError stores the message and switches
 * the status to Error.
 */
using JalteNia.Assistant.Loading;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public class ProjectLoadStatus
	{
		public LoadStatus Status { get; private set; }
		public string ErrorText { get; private set; }

		public ProjectLoadStatus()
		{
			Status = LoadStatus.None;
		}

		public void UpdateStatus(LoadStatus status)
		{
			Status = status;
		}

		public void NotifyError(string error)
		{
			ErrorText = error;
			UpdateStatus(LoadStatus.Error);
		}
	}
}
