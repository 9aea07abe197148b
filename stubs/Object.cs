// Stand-in for the engine's UnityEngine.Object (not the engine itself): names, Instantiate as a deep copy,
// Destroy, and the engine's rule that a destroyed object compares equal to null.
namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        private string m_Name;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.m_Destroyed;
            bool bNull = (object)b == null || b.m_Destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Copies the object's GameObject with its children and components; a copied field that points
        /// into the copied hierarchy points at the copy. The copy is a scene root named "X(Clone)".
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new System.Collections.Generic.Dictionary<Object, Object>();
            Engine.Clone(source, map);
            return (T)map[original];
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).m_DontDestroy = true;
        }

        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            Component component = obj as Component;
            if (component != null)
            {
                component.gameObject.m_Components.Remove(component);
                component.m_Destroyed = true;
                return;
            }
            GameObject go = (GameObject)obj;
            if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform);
            Engine.s_Roots.Remove(go);
            Engine.MarkDestroyed(go);
        }
    }
}
