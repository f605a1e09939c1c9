// Stand-in for the game's interop layer: plain .NET objects and collections in place of the game's native ones.
using System.Collections.ObjectModel;

namespace UnhollowerBaseLib
{
    public class Il2CppObjectBase
    {
        public T Cast<T>() where T : Il2CppObjectBase
        {
            return (T)this;
        }
    }

    public class Il2CppReferenceArray<T> : ReadOnlyCollection<T>
    {
        public Il2CppReferenceArray(T[] array) : base(array)
        {
        }
    }
}

namespace Il2CppSystem.Collections.Generic
{
    public class List<T> : System.Collections.Generic.List<T>
    {
    }

    public class Dictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, TValue>
    {
    }
}
