// Stands in for the Play Games plugin's Ugs.Client and ConnectionResult: sign-in always succeeds and
// sign-out always works, each answered through its event on the next frame.
using System;

namespace Ugs
{
	public static class Client
	{
		static readonly ConnectionResult success = new ConnectionResult(0);

		public static event Action OnConnected;
		public static event Action OnConnectionFailed;
		public static event Action OnDisconnected;

		public static bool IsConnected
		{
			get { return UgsService.Get().connected; }
		}

		public static ConnectionResult ConnectionResult
		{
			get { return success; }
		}

		public static void SignIn()
		{
			UgsService service = UgsService.Get();
			service.Post(() =>
			{
				service.connected = true;
				OnConnected?.Invoke();
			});
		}

		public static void SignOut()
		{
			UgsService service = UgsService.Get();
			service.Post(() =>
			{
				service.connected = false;
				OnDisconnected?.Invoke();
			});
		}
	}

	public class ConnectionResult
	{
		readonly int errorCode;

		internal ConnectionResult(int errorCode)
		{
			this.errorCode = errorCode;
		}

		public int ErrorCode()
		{
			return errorCode;
		}
	}
}
