// Stand-in for DOTween's shortcut extensions (DG.Tweening: DOMove, DOScale, DOFade, DOColor, DOJump, DOKill...):
// each one tweens a value of its target from the value it has when the tween starts.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Vec(object target, Core.DOGetter<Vector3> get, Core.DOSetter<Vector3> set, Vector3 end, float duration, bool snapping = false)
            => Tweener.Make(target, get, set, end, duration, (a, b, t) => Snap(a + (b - a) * t, snapping));

        static Tweener Float(object target, Core.DOGetter<float> get, Core.DOSetter<float> set, float end, float duration, bool snapping = false)
            => Tweener.Make(target, get, set, end, duration, (a, b, t) => snapping ? Mathf.Round(a + (b - a) * t) : a + (b - a) * t);

        static Tweener Col(object target, Core.DOGetter<Color> get, Core.DOSetter<Color> set, Color end, float duration)
            => Tweener.Make(target, get, set, end, duration, (a, b, t) => a + (b - a) * t);

        static Vector3 Snap(Vector3 v, bool snapping)
            => snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;

        // Moves offset(t) on top of the start value; offset is zero at t = 1.
        static Tweener Offset(object target, Core.DOGetter<Vector3> get, Core.DOSetter<Vector3> set, float duration, System.Func<float, Vector3> offset, bool snapping = false)
            => Tweener.Make(target, get, set, Vector3.zero, duration, (a, b, t) => Snap(a + offset(t), snapping));

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
            => Vec(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
            => Vec(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => Float(target, () => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration, snapping);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => Float(target, () => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration, snapping);

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
            => Float(target, () => target.localPosition.z, z => { Vector3 p = target.localPosition; p.z = z; target.localPosition = p; }, endValue, duration, snapping);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => Vec(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
            => Float(target, () => target.localScale.y, y => { Vector3 s = target.localScale; s.y = y; target.localScale = s; }, endValue, duration);

        // Euler rotation the short way round each axis.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
            => Euler(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), endValue, duration);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
            => Euler(target, () => target.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration);

        static Tweener Euler(Transform target, Core.DOGetter<Vector3> get, Core.DOSetter<Vector3> set, Vector3 end, float duration)
            => Tweener.Make(target, get, set, end, duration, (a, b, t) =>
                a + new Vector3(Mathf.DeltaAngle(a.x, b.x), Mathf.DeltaAngle(a.y, b.y), Mathf.DeltaAngle(a.z, b.z)) * t);

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
            => Tweener.Make(target, () => target.rotation, q => target.rotation = q, endValue, duration, Quaternion.Slerp);

        // Moves to endValue while hopping numJumps times, each hop jumpPower high (a parabola over y).
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            int n = numJumps < 1 ? 1 : numJumps;
            var move = Tweener.Make(target, () => target.position, v => target.position = v, endValue, duration, (a, b, t) =>
            {
                float hop = t * n % 1f;
                return Snap(a + (b - a) * t + Vector3.up * (jumpPower * 4f * hop * (1f - hop)), snapping);
            });
            Sequence s = DOTween.Sequence().Append(move);
            s.target = target;
            return s;
        }

        // Shakes localPosition around its start, fading out to the start by the end.
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false)
            => Offset(target, () => target.localPosition, v => target.localPosition = v, duration, t =>
            {
                // The randomness argument is ignored in this stub, so the shake follows a fixed
                // sine and cosine pattern, whereas DOTween picks random shake directions within
                // randomness degrees.
                float a = t * duration * vibrato * 2f * Mathf.PI;
                return Vector3.Scale(strength, new Vector3(Mathf.Sin(a), Mathf.Cos(a * 1.3f), Mathf.Sin(a * 0.7f))) * (1f - t);
            }, snapping);

        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato = 10, float randomness = 90, bool snapping = false)
            => target.DOShakePosition(duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping);

        /// <summary>
        /// The elasticity argument is ignored in this stub, so the punch always swings evenly to
        /// both sides of the start value, whereas DOTween uses elasticity to set how far it
        /// overshoots back past the start.
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
            => Offset(target, () => target.localScale, v => target.localScale = v, duration, t => Punch(punch, vibrato, t));

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
            => Offset(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), duration, t => Punch(punch, vibrato, t));

        static Vector3 Punch(Vector3 punch, int vibrato, float t) => punch * (Mathf.Sin(t * Mathf.PI * (vibrato + 1)) * (1f - t));

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
            => Tweener.Make(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, (a, b, t) => a + (b - a) * t);

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration)
            => Vec(target, () => target.anchoredPosition3D, v => target.anchoredPosition3D = v, endValue, duration);

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
            => Col(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
            => Float(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
            => Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
            => Col(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOColor(this Material target, Color endValue, float duration)
            => Col(target, () => target.color, c => target.color = c, endValue, duration);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
        /// <summary>
        /// This stub counts every active tween on the target, including ones that are already
        /// paused or already playing, whereas DOTween's DOPause and DOPlay count only the tweens
        /// whose state they change.
        /// </summary>
        public static int DOPause(this Component target) => DOTween.ForTarget(target, t => t.playing = false);
        public static int DOPlay(this Component target) => DOTween.ForTarget(target, t => t.playing = true);
    }
}
