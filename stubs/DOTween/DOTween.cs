// Stand-in for the DOTween plugin (DG.Tweening): tweens interpolate linearly over the engine stand-in's
// simulated clock, with SetDelay, SetLoops (Restart, Yoyo, -1), OnComplete, DOKill/DOTween.Kill, pause and rewind.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, InFlash }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }
    public delegate void TweenCallback();

    public class Tween
    {
        internal object m_target;
        internal float m_duration, m_delay, m_elapsed;
        internal int m_loops = 1;
        internal LoopType m_loopType;
        internal TweenCallback m_onComplete;
        internal Action m_capture;
        internal Action<float> m_apply;
        internal bool m_started, m_paused, m_killed;

        internal void Seek(float time)
        {
            if (!m_started) { m_started = true; m_capture?.Invoke(); }
            int loop = m_duration <= 0 ? 0 : (int)(time / m_duration);
            float t = m_duration <= 0 ? 1 : time / m_duration - loop;
            if (m_loops >= 0 && loop >= m_loops) { loop = m_loops - 1; t = 1; }
            if (m_loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            m_apply(t);
        }
        internal bool Done => m_loops >= 0 && m_elapsed - m_delay >= m_duration * m_loops;

        internal void Complete()
        {
            if (m_killed) return;
            m_killed = true;
            m_elapsed = m_delay + m_duration * Math.Max(m_loops, 1);
            Seek(m_elapsed - m_delay);
            m_onComplete?.Invoke();
        }
        public void Kill(bool complete = false) { if (complete) Complete(); m_killed = true; }
        public void Pause() => m_paused = true;
    }
    public class Tweener : Tween { }
    public sealed class Sequence : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> s_tweens = new List<Tween>();
        static DOTween() { Engine.Tick += Update; }

        internal static T Add<T>(T t) where T : Tween { s_tweens.Add(t); return t; }
        static void Update()
        {
            foreach (var t in s_tweens.ToList())
            {
                if (t.m_killed || (t.m_target is UnityEngine.Object o && o == null)) { s_tweens.Remove(t); continue; }
                if (t.m_paused) continue;
                t.m_elapsed += Time.deltaTime;
                if (t.m_elapsed < t.m_delay) continue;
                if (t.Done) { s_tweens.Remove(t); t.Complete(); }
                else t.Seek(t.m_elapsed - t.m_delay);
            }
        }
        internal static IEnumerable<Tween> Of(object target) => s_tweens.Where(t => t.m_target == target && !t.m_killed).ToList();
        public static int Kill(object target, bool complete = false)
        {
            var list = Of(target).ToList();
            foreach (var t in list) t.Kill(complete);
            return list.Count;
        }
        /// <summary>
        /// The Sequence here has no duration and nothing can be appended to it, so it completes on
        /// the first update. A DOTween Sequence runs the tweens appended to it.
        /// </summary>
        public static Sequence Sequence() => Add(new Sequence { m_apply = _ => { } });
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType type = LoopType.Restart) where T : Tween { t.m_loops = loops; t.m_loopType = type; return t; }
        /// <summary>
        /// The ease is ignored, so every tween here moves linearly, while DOTween applies the
        /// chosen easing curve.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.m_delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.m_onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener To<V>(object target, float duration, Func<V> get, Action<V> set, Func<V, V> end, Func<V, V, float, V> lerp)
        {
            V from = default, to = default;
            return DOTween.Add(new Tweener
            {
                m_target = target, m_duration = duration,
                m_capture = () => { from = get(); to = end(from); },
                m_apply = t => set(lerp(from, to, t)),
            });
        }
        static Tweener Move(Transform tr, float d, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end) => To(tr, d, get, set, end, Vector3.Lerp);

        /// <summary>
        /// snapping is ignored here, while DOTween rounds the values to whole numbers when it is
        /// true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform t, Vector3 to, float d, bool snapping = false) => Move(t, d, () => t.localPosition, v => t.localPosition = v, _ => to);
        public static Tweener DOLocalMoveX(this Transform t, float to, float d, bool snapping = false) => Move(t, d, () => t.localPosition, v => t.localPosition = v, v => new Vector3(to, v.y, v.z));
        public static Tweener DOLocalMoveY(this Transform t, float to, float d, bool snapping = false) => Move(t, d, () => t.localPosition, v => t.localPosition = v, v => new Vector3(v.x, to, v.z));
        public static Tweener DOMove(this Transform t, Vector3 to, float d, bool snapping = false) => Move(t, d, () => t.position, v => t.position = v, _ => to);
        public static Tweener DOMoveX(this Transform t, float to, float d, bool snapping = false) => Move(t, d, () => t.position, v => t.position = v, v => new Vector3(to, v.y, v.z));
        public static Tweener DOMoveY(this Transform t, float to, float d, bool snapping = false) => Move(t, d, () => t.position, v => t.position = v, v => new Vector3(v.x, to, v.z));
        public static Tweener DOScale(this Transform t, Vector3 to, float d) => Move(t, d, () => t.localScale, v => t.localScale = v, _ => to);
        public static Tweener DOScale(this Transform t, float to, float d) => t.DOScale(new Vector3(to, to, to), d);
        public static Tweener DORotate(this Transform t, Vector3 to, float d, RotateMode mode = RotateMode.Fast) => Move(t, d, () => t.localEulerAngles, v => t.localEulerAngles = v, _ => to);
        /// <summary>
        /// randomness and fadeOut are ignored. The scale follows a fixed sine that always fades
        /// out, whereas DOTween's shake varies randomly.
        /// </summary>
        public static Tweener DOShakeScale(this Transform t, float d, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            Vector3 from = default;
            return DOTween.Add(new Tweener
            {
                m_target = t, m_duration = d, m_capture = () => from = t.localScale,
                m_apply = k => t.localScale = k >= 1 ? from : from * (1 + strength * (float)Math.Sin(k * vibrato * Math.PI) * (1 - k)),
            });
        }
        static Tweener By(Transform t, float d, Vector3 by, Func<Vector3> get, Action<Vector3> set)
        {
            float last = 0;
            return DOTween.Add(new Tweener
            {
                m_target = t, m_duration = d, m_capture = () => last = 0,
                m_apply = k => { if (k < last) last = 0; set(get() + by * (k - last)); last = k >= 1 ? 0 : k; },
            });
        }
        public static Tweener DOBlendableRotateBy(this Transform t, Vector3 by, float d, RotateMode mode = RotateMode.Fast) => By(t, d, by, () => t.localEulerAngles, v => t.localEulerAngles = v);
        public static Tweener DOBlendableScaleBy(this Transform t, Vector3 by, float d) => By(t, d, by, () => t.localScale, v => t.localScale = v);

        public static Tweener DOFade(this Graphic g, float to, float d) => To(g, d, () => g.color.a, a => g.color = new Color(g.color.r, g.color.g, g.color.b, a), _ => to, Mathf.Lerp);
        public static Tweener DOColor(this Graphic g, Color to, float d) =>
            To(g, d, () => g.color, c => g.color = c, _ => to, (a, b, k) => new Color(Mathf.Lerp(a.r, b.r, k), Mathf.Lerp(a.g, b.g, k), Mathf.Lerp(a.b, b.b, k), Mathf.Lerp(a.a, b.a, k)));
        public static Tweener DOFade(this AudioSource s, float to, float d) => To(s, d, () => s.volume, v => s.volume = v, _ => to, Mathf.Lerp);

        public static int DOKill(this Component c, bool complete = false) => DOTween.Kill(c, complete);
        public static int DOPause(this Component c) { var l = DOTween.Of(c).ToList(); l.ForEach(t => t.Pause()); return l.Count; }
        /// <summary>
        /// includeDelay is ignored. Every tween of the component is set back to its start value,
        /// its elapsed time is cleared and it is paused.
        /// </summary>
        public static int DORewind(this Component c, bool includeDelay = true)
        {
            var l = DOTween.Of(c).ToList();
            foreach (var t in l) { if (t.m_started) t.m_apply(0); t.m_elapsed = 0; t.Pause(); }
            return l.Count;
        }
    }
}

namespace DG.Tweening.Core { internal class CoreNamespace { } }
namespace DG.Tweening.Plugins { internal class PluginsNamespace { } }
