using System;

namespace MediaRecorder
{
	/// <summary>
	/// One entry of the address book: a streaming Web address and its description.
	/// </summary>
	public class WebAddress
	{
		public string address;
		public string description;
	}
}
