// Stand-in for Unity's UnityEngine.Component and UnityEngine.Behaviour (the engine can't be had
// here): a component knows its object and reaches the object's other components; a behaviour can be
// enabled and disabled, which runs OnEnable and OnDisable.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;

        internal void Attach(GameObject go) { owner = go; }

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner == null ? null : owner.transform; } }

        public override string name
        {
            get { return owner == null ? base.name : owner.name; }
            set { if (owner != null) owner.name = value; else base.name = value; }
        }

        public bool CompareTag(string t) { return owner.CompareTag(t); }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }

        public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            // Unity refuses to destroy a Transform and logs an error that points to destroying the
            // game object instead; here, destroying a Transform destroys the whole object and its
            // children.
            if (this is Transform) { owner.DestroyNow(); return; }
            if (this is Behaviour b) EngineLoop.Deactivate(b);
            if (this is MonoBehaviour mb) EngineLoop.Destroyed(mb);
            destroyed = true;
            owner.RemoveComponent(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject == null || !gameObject.activeInHierarchy || destroyed) return;
                if (value) EngineLoop.Activate(this);
                else EngineLoop.Deactivate(this);
            }
        }

        internal void SetEnabledSilently(bool value) { isEnabled = value; }
    }
}
