// Stand-in for Unity's Resources folder and the editor's prefab data. Data files are read from the
// Resources folder beside the program; a prefab is the component of its name with its null
// [SerializeField] fields filled with new child objects; any other asset is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string _path)
        {
            string t_name = _path.Substring(_path.LastIndexOf('/') + 1);
            string t_file = Path.Combine(AppContext.BaseDirectory, "Resources", _path + ".json");

            // A prefab is picked by the path's last segment alone and cached per name, so paths in
            // different folders that end in the same name give the same object; Unity looks the
            // whole path up.
            if (Prefabs.FindType(t_name) != null)
            {
                if (!prefabs.ContainsKey(t_name))
                {
                    prefabs[t_name] = new GameObject(t_name);
                    EngineLoop.roots.Remove(prefabs[t_name]);
                }
                return prefabs[t_name];
            }
            if (File.Exists(t_file))
                return new TextAsset { name = t_name, text = File.ReadAllText(t_file) };
            // Any other path gives a blank Texture here, unlike Unity, which returns null for an
            // asset it cannot find.
            return new Texture { name = t_name };
        }
    }

    internal static class Prefabs
    {
        /// <summary>What a field cannot say: array lengths.</summary>
        private static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
        {
            { "starObjs", 3 }, { "lockObjs", 2 }, { "itemObjs", 3 }, { "countText", 2 }, { "iconObj", 3 }, { "buttonObjs", 2 }, { "tileMaterials", 10 },
        };

        /// <summary>Objects, by component or field name, that can be tapped and so carry a collider.</summary>
        private static readonly string[] tappable = { "PackageItem", "LevelItem", "buttonObjs" };

        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static Type FindType(string _name)
        {
            if (types.Count == 0)
                foreach (AssemblyName t_reference in Assembly.GetEntryAssembly().GetReferencedAssemblies())
                    Assembly.Load(t_reference);
            if (!types.ContainsKey(_name))
                types[_name] = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .FirstOrDefault(t => (t.Name == _name || t.Name == _name + "Handler") && typeof(Component).IsAssignableFrom(t));
            return types[_name];
        }

        public static GameObject Build(string _name)
        {
            GameObject t_go = new GameObject(_name);
            Component t_main = t_go.Attach(FindType(_name));
            Fill(t_main);
            EngineLoop.Awake(t_main);
            return t_go;
        }

        private static void Fill(Component _component)
        {
            string t_type = _component.GetType().Name;
            if (tappable.Contains(t_type))
                _component.gameObject.Attach(typeof(BoxCollider));
            if (t_type == "Tile")
                Child(_component.transform, "mesh").Attach(typeof(MeshRenderer));

            for (Type t = _component.GetType(); t != null; t = t.BaseType)
            {
                foreach (FieldInfo t_field in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (t_field.GetCustomAttribute<SerializeField>() == null || t_field.GetValue(_component) != null)
                        continue;

                    Type t_element = t_field.FieldType.IsArray ? t_field.FieldType.GetElementType() : t_field.FieldType;
                    if (!t_field.FieldType.IsArray)
                        t_field.SetValue(_component, Make(_component, t_field.Name, t_element));
                    else if (lengths.ContainsKey(t_field.Name))
                    {
                        Array t_array = Array.CreateInstance(t_element, lengths[t_field.Name]);
                        for (int i = 0; i < t_array.Length; ++i)
                            t_array.SetValue(Make(_component, t_field.Name + "[" + i + "]", t_element), i);
                        t_field.SetValue(_component, t_array);
                    }
                }
            }
        }

        private static object Make(Component _owner, string _name, Type _type)
        {
            if (_type == typeof(Material))
                return new Material { name = _name };
            if (_type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(_type))
                return null;

            // The cube's renderer is the one on its mesh object.
            GameObject t_child = Child(_owner.transform, _type == typeof(MeshRenderer) && _owner.GetType().Name == "Cube" ? "obj" : _name);
            if (tappable.Contains(_name.Split('[')[0]))
            {
                t_child.Attach(typeof(BoxCollider));
                t_child.Attach(FindType("tk2dSlicedSprite"));
            }

            if (_type == typeof(GameObject))
                return t_child;
            if (_type == typeof(Transform))
                return t_child.transform;

            Component t_component = t_child.Attach(_type);
            Fill(t_component);
            return t_component;
        }

        private static GameObject Child(Transform _parent, string _name)
        {
            Transform t_found = _parent.children.FirstOrDefault(c => c.name == _name);
            if (t_found != null)
                return t_found.gameObject;

            GameObject t_child = new GameObject(_name);
            t_child.transform.parent = _parent;
            return t_child;
        }
    }
}
