namespace App.Server
{
	/// <summary>
	/// Sends a log message to the error-log server, through the error queue of ServerRequest.
	/// </summary>
	public static class ErrorServerRequest
	{
		public static void Log(string message)
		{
			ServerRequest.SendError(message);
		}
	}
}
