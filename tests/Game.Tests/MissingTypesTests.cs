// Messenger delivery by signature, Timer on the frame loop (0.05 s a frame), GameobjectPool reuse.
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MissingTypesTests
    {
        /// <summary>
        /// One key carries listeners of three signatures, and each Broadcast reaches only the
        /// listener whose type arguments match it. So the three calls below leave each counter
        /// changed exactly once.
        /// </summary>
        [Fact]
        public void MessengerDeliversToListenersOfTheBroadcastSignatureUntilRemoved()
        {
            const string key = "Test_Messenger";
            int plain = 0, sum = 0;
            string pair = null;
            // The delegates are kept in locals so that the very objects added here are the ones
            // handed back to RemoveListener.
            Action onPlain = () => plain++;
            Action<int> onInt = n => sum += n;
            Action<string, int> onPair = (s, n) => pair = s + n;
            Messenger.AddListener(key, onPlain);
            Messenger<int>.AddListener(key, onInt);
            Messenger<string, int>.AddListener(key, onPair);

            Messenger<int>.Broadcast(key, 5);
            Messenger<string, int>.Broadcast(key, "a", 1);
            Messenger.Broadcast(key);
            Assert.Equal((1, 5, "a1"), (plain, sum, pair));

            // Nobody listens: DONT_REQUIRE_LISTENER lets it pass.
            Messenger<int>.Broadcast("Test_NoListener", 1);

            Messenger.RemoveListener(key, onPlain);
            Messenger<int>.RemoveListener(key, onInt);
            Messenger<string, int>.RemoveListener(key, onPair);
            Messenger.Broadcast(key);
            Messenger<int>.Broadcast(key, 5);
            Messenger<string, int>.Broadcast(key, "b", 2);
            // The values are the same as before, so after removal no broadcast of any signature
            // reached these delegates.
            Assert.Equal((1, 5, "a1"), (plain, sum, pair));
        }

        [Fact]
        public void TimerFiresOnceOrOnEachLoopAndNotWhilePaused()
        {
            EngineLoop.Reset();
            int once = 0, looped = 0;
            // At 0.05 s a frame, 0.475 s is first reached at frame 10 (0.5 s). That is why the
            // test runs 9 frames without it firing and then one more with it.
            Timer.AddTimer(0.475f, "once").OnCompleted(() => once++);
            // 0.33 s a loop, the overshoot carried over: fires at frames 7, 14 and 20 (0.06 s left over at 21).
            var loop = Timer.AddTimer(0.33f, "loop", true).OnCompleted(() => looped++);

            EngineLoop.Frames(9);
            Assert.Equal((0, 1), (once, looped));
            EngineLoop.Frame();
            Assert.Equal(1, once);
            EngineLoop.Frames(11);
            Assert.Equal((1, 3), (once, looped));

            // While paused, twenty frames add nothing. The loop keeps its 0.06 s: five frames
            // bring it to 0.31 s, short of 0.33, and the sixth frame brings it to 0.36 s, which
            // fires.
            loop.IsPause = true;
            EngineLoop.Frames(20);
            Assert.Equal(3, looped);
            loop.IsPause = false;
            EngineLoop.Frames(5);
            Assert.Equal(3, looped);
            EngineLoop.Frame();
            Assert.Equal(4, looped);
            Timer.DelTimer(loop);
            EngineLoop.Frames(10);
            Assert.Equal(4, looped);
        }

        [Fact]
        public void GameobjectPoolHandsBackAReturnedObject()
        {
            EngineLoop.Reset();
            var template = new GameObject("Blood");
            var pool = new GameobjectPool(template);
            GameObject a = pool.GetObject(), b = pool.GetObject();
            Assert.NotSame(a, b);
            // GetObject hands out new copies, never the template itself.
            Assert.NotSame(template, a);

            pool.AddPool(a);
            Assert.False(a.activeSelf);
            Assert.Same(a, pool.GetObject());
            Assert.True(a.activeSelf);

            // A stored copy destroyed meanwhile is skipped.
            pool.AddPool(b);
            // Destroy takes effect at the end of the frame, so one frame runs before the pool is
            // asked again.
            UnityEngine.Object.Destroy(b);
            EngineLoop.Frame();
            var c = pool.GetObject();
            // c != null uses Unity's equality, which reports a destroyed object as null.
            // ReferenceEquals compares the objects themselves.
            Assert.True(c != null && !ReferenceEquals(c, b) && !ReferenceEquals(c, a));
        }
    }
}
