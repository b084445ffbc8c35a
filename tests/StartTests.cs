using Xunit;

namespace Tests
{
	public class StartTests : TestWorld
	{
		[Fact]
		public void HelpListsTheCommands()
		{
			string help = Run("help");
			foreach(string cmd in new[] { "scene", "show", "click", "gui", "key", "hold", "release", "tap", "select", "slide", "wait", "frames", "load", "set", "prefs", "quit" })
				Assert.Contains(cmd, help);
		}
	}
}
