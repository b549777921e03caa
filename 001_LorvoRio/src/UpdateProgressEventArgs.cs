/*
 * Carries a progress value and its maximum for progress events such as
 * Communication.UpdateProgress.
 */
using System;


namespace LorvoRio
{
    public class UpdateProgressEventArgs : EventArgs
    {
	    public int Value { get; set; }
        public int MaxValue {get; set;}

        public UpdateProgressEventArgs(int value, int maxValue)
        {
            Value = value;
            MaxValue = maxValue;
        }
    }
}
