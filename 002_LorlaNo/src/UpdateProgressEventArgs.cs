/*
 * Event arguments carrying either numeric progress, a value out of a maximum, or a status text
 * alone.
 */
namespace LorlaNo
{
	public class UpdateProgressEventArgs : System.EventArgs
	{
		public int Value { get; set; }

		public int MaxValue { get; set; }

		public string Status { get; set; }

		public UpdateProgressEventArgs(int value, int maxValue)
		{
			Value = value;
			MaxValue = maxValue;

			Status = null;
		}

		public UpdateProgressEventArgs(string status)
		{
			// Both numbers are -1 here, whereas numeric progress leaves Status null.
			Value = -1;
			MaxValue = -1;

			Status = status;
		}
	}
}
