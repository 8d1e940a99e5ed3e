// The game's chained tweens run on the frame loop (0.05 s a frame): each OnComplete step comes
// after its duration and not before, and a tween whose target is destroyed stops quietly.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class TweenTests
    {
        /// <summary>
        /// The root stays inactive until Image is assigned, so the component is enabled with its
        /// image already in place.
        /// </summary>
        static UISceneFadeMono Fade()
        {
            var root = new GameObject("Fade");
            root.SetActive(false);
            var fade = root.AddComponent<UISceneFadeMono>();
            fade.Image = new GameObject("Black", typeof(Image)).GetComponent<Image>();
            fade.Image.transform.SetParent(root.transform);
            root.SetActive(true);
            return fade;
        }

        [Fact]
        public void SceneFadeRunsItsStepsAtTheEndOfEachFade()
        {
            // Resetting the loop first keeps the frame counts below independent of earlier tests.
            EngineLoop.Reset();
            var fade = Fade();
            int dark = 0, done = 0;
            // At 0.05 s a frame, a 0.5 s fade lasts 10 frames. After 5 frames alpha is about 0.5,
            // after 9 the first step has not run, and the 10th frame runs it with alpha at 1.
            fade.Play(0.5f, () => dark++, () => done++);

            EngineLoop.Frames(5);
            Assert.InRange(fade.Image.color.a, 0.45f, 0.55f);
            EngineLoop.Frames(4);
            Assert.Equal(0, dark);
            EngineLoop.Frame();
            Assert.Equal((1, 0, 1f), (dark, done, fade.Image.color.a));

            // The fade back also takes 10 frames, and only then does the second step run, alpha
            // reach 0 and the image hide.
            EngineLoop.Frames(9);
            Assert.Equal(0, done);
            Assert.True(fade.Image.gameObject.activeSelf);
            EngineLoop.Frame();
            Assert.Equal((1, 1, 0f), (dark, done, fade.Image.color.a));
            Assert.False(fade.Image.gameObject.activeSelf);
        }

        [Fact]
        public void FadeWhoseImageIsDestroyedStopsWithoutItsSteps()
        {
            EngineLoop.Reset();
            var fade = Fade();
            int steps = 0;
            fade.Play(0.5f, () => steps++, () => steps++);
            EngineLoop.Frames(3);
            // The image is destroyed mid-fade. The 30 frames that follow are more than both fades
            // need, yet neither step may run.
            Object.Destroy(fade.Image.gameObject);
            EngineLoop.Frames(30);
            Assert.Equal(0, steps);
        }
    }
}
