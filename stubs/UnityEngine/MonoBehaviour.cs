// Stand-in for the Unity engine: MonoBehaviour with its coroutines and repeating invokes.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableSent;

        public static void print(object message) => Debug.Log(message);

        /// <summary>Runs the first step at once; later steps resume after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            coroutine.Advance();
            Engine.coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in Engine.coroutines)
                if (coroutine.owner == this) coroutine.done = true;
        }

        /// <summary>Calls the named method after time, then every repeatRate, in scaled time.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.coroutines.Add(new Coroutine { owner = this, method = methodName, rate = repeatRate, resumeAt = Time.elapsed + time });

        // A clone is a fresh instance that takes the original's public field values.
        internal override Component CloneFor(GameObject owner)
        {
            var clone = (MonoBehaviour)Activator.CreateInstance(GetType());
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                field.SetValue(clone, field.GetValue(this));
            clone.enabled = enabled;
            clone.gameObject = owner;
            return clone;
        }
    }

    /// <summary>A running coroutine, or a repeating invoke when it names a method.</summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal float rate;
        internal double resumeAt;
        internal int frame;
        internal bool done;

        internal void Advance()
        {
            frame = Engine.frame;
            if (method != null)
            {
                Engine.Send(owner, method, null);
                resumeAt += rate;
            }
            else if (!Engine.Try(routine.MoveNext)) done = true;
            else resumeAt = Time.elapsed + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        internal bool Due => (method != null || frame < Engine.frame) && Time.elapsed + 1e-5 >= resumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
