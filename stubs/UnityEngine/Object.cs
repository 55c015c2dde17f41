// Stand-in for the Unity engine (UnityEngine.Object): no engine here, the object model only.
namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }

        private static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return name;
        }
    }
}
