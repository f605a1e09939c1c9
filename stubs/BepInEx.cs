// Stand-in for the plug-in loader: the attribute that names a plugin and the class it derives.
using System;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
        }
    }
}

namespace BepInEx.IL2CPP
{
    public abstract class BasePlugin
    {
        public abstract void Load();
    }
}
