// Stands in for Unity's Handheld.PlayFullScreenMovie and FullScreenMovieControlMode: no movie is played;
// the call is printed and returns at once.
namespace UnityEngine
{
	public enum FullScreenMovieControlMode
	{
		CancelOnInput
	}

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Debug.Log("Handheld.PlayFullScreenMovie: " + path);
			return true;
		}
	}
}
