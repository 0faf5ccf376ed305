// Stand-in for UnityEngine.Component and Behaviour: the parts that a script reaches through its object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner?.transform; } }
        /// <summary>
        /// Any string is stored as the tag here; Unity throws when the tag is not defined in the
        /// project.
        /// </summary>
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }
        /// <summary>
        /// A plain string compare; Unity also reports an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return owner.tag == tag; }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return owner.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }

        public void BroadcastMessage(string methodName, SendMessageOptions options) { owner.BroadcastMessage(methodName, options); }
    }

    public class Behaviour : Component
    {
        [NonSerialized] bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                StandIn.Engine.EnabledChanged(this);
            }
        }
        internal void SetEnabledQuietly(bool value) { isEnabled = value; }
        public bool isActiveAndEnabled { get { return isEnabled && gameObject != null && gameObject.activeInHierarchy; } }
    }
}
