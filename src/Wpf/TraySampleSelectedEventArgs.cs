using System;
using Telbezo.Palplus.Integration.Driver;

namespace Telbezo.Palplus.Integration.Controls.Wpf
{
	/// <summary>
	/// The sample position picked in the tray status view, null when the pick was undone.
	/// </summary>
	public class TraySampleSelectedEventArgs : EventArgs
	{
		public TraySampleSelectedEventArgs(ISamplePosition samplePosition)
		{
			SamplePosition = samplePosition;
		}

		public ISamplePosition SamplePosition { get; private set; }
	}
}
