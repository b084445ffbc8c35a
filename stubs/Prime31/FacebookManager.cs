// Stands in for Prime31's FacebookManager: the Facebook events, raised on the next frame. Only the
// success events are ever raised.
using System;

namespace Prime31
{
	public class FacebookManager : AbstractManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;
		public static event Action reauthorizationSucceededEvent;
		public static event Action<P31Error> reauthorizationFailedEvent;
		public static event Action<object> graphRequestCompletedEvent;
		public static event Action<P31Error> graphRequestFailedEvent;

		internal static void SessionOpened()
		{
			Get<FacebookManager>().Post(() => sessionOpenedEvent?.Invoke());
		}

		internal static void Reauthorized()
		{
			Get<FacebookManager>().Post(() => reauthorizationSucceededEvent?.Invoke());
		}
	}
}
