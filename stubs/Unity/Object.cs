// A plain stand-in for the Unity engine, not the engine: objects, components and behaviours.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        /// <summary>
        /// A destroyed object compares equal to null, as in the engine.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The object is taken out at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.doomed.Add(obj);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy starts shown even when the original is hidden, whereas Unity's clone keeps
            // the original's active state.
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            // Components past the Transform are cloned member by member, so a field that points at
            // the original's own objects still points there; Unity's Instantiate redirects such
            // references to the copy.
            foreach (Component component in original.components.Skip(1))
            {
                copy.Attach(component.Copy());
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.components.OfType<T>().FirstOrDefault(c => !c.destroyed && c.gameObject.activeSelf);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf { get; private set; } = true;

        public Transform transform { get; }

        /// <summary>
        /// Showing an object wakes the behaviours that it holds and that have not woken yet.
        /// </summary>
        public void SetActive(bool value)
        {
            // Only Awake is sent; Unity also sends OnEnable on showing and OnDisable on hiding,
            // and no call here does.
            activeSelf = value;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Wake(behaviour);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return Attach(new T());
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            Engine.components.Add(component);
            Engine.Wake(component as MonoBehaviour);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => !o.destroyed && o.activeSelf && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        private Quaternion _rotation = Quaternion.identity;
        private Vector3 _eulerAngles;

        public Vector3 position { get; set; }

        public Quaternion rotation
        {
            get { return _rotation; }
            set
            {
                _rotation = value;
                _eulerAngles = value.ToEuler();
            }
        }

        /// <summary>
        /// With no parent, local is world; the angles set are kept as they were given.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get { return _eulerAngles; }
            set
            {
                _eulerAngles = value;
                _rotation = Quaternion.Euler(value);
            }
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = Quaternion.Multiply(_rotation, Quaternion.Euler(eulers));
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine at once up to its first yield; the frame loop resumes it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Routine started = new Engine.Routine { owner = this, body = routine };
            Engine.Resume(started);
            return started;
        }

        /// <summary>
        /// The routine is not resumed again; one that has already ended is left as it is.
        /// </summary>
        public void StopCoroutine(Coroutine routine)
        {
            ((Engine.Routine)routine).stopped = true;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.repeats.Add(new Engine.Repeat { owner = this, method = methodName, due = Engine.now + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.repeats.RemoveAll(r => r.owner == this && r.method == methodName);
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }
}
