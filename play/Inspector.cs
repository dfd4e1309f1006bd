using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Does what the engine's inspector and asset files did: makes objects and components and sets
    /// their serialized fields by name.
    /// </summary>
    public static class Inspector
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(GameObject go, object fields = null) where T : Component
            => Set(go.AddComponent<T>(), fields);

        /// <summary>Sets each property of fields on the field of target that has its name.</summary>
        public static T Set<T>(T target, object fields)
        {
            if (fields == null) return target;
            foreach (var p in fields.GetType().GetProperties())
                Field(target.GetType(), p.Name).SetValue(target, p.GetValue(fields));
            return target;
        }

        static FieldInfo Field(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
                if (t.GetField(name, Flags) is FieldInfo f) return f;
            throw new MissingFieldException(type.Name, name);
        }

        /// <summary>Blank placeholder art: the game's sprites are not here.</summary>
        public static Sprite Blank(string name = "blank")
        {
            var sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }

        /// <summary>A silent placeholder clip: the game's sounds are not here.</summary>
        public static AudioClip Silence(string name, float seconds = 1f) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

        /// <summary>The settings assets loaded in this run: the engine keeps an asset, and what it holds, across scene loads.</summary>
        public static readonly Dictionary<string, ScriptableObject> Assets = new Dictionary<string, ScriptableObject>();

        /// <summary>A settings asset read from src/Data/NAME.json, once a run.</summary>
        public static T Settings<T>(string name) where T : ScriptableObject
        {
            if (Assets.TryGetValue(name, out var loaded)) return (T)loaded;
            var asset = ScriptableObject.CreateInstance<T>();
            asset.name = name;
            Assets[name] = asset;
            return FromData(asset, name);
        }

        /// <summary>Overwrites target's serialized fields from src/Data/NAME.json, as its asset or scene file would set them.</summary>
        public static T FromData<T>(T target, string name)
        {
            JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", name + ".json")), target);
            return target;
        }
    }
}
