using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartGameAsksForMainOnItsFirstUpdate()
        {
            using var game = new GameRun();
            Assert.Equal(new[] { "StartGame" }, SceneManager.Requests);
            game.Frames(1);
            Assert.Equal(new[] { "StartGame", "Main" }, SceneManager.Requests);
        }
    }
}
