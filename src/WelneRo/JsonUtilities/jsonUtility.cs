/*
 * Works around Unity's JsonUtility, which cannot take a bare array or list as the root, by
 * wrapping the collection in a serializable object with one Items field. ToJson wraps the
 * collection and serializes it. FromJson parses into the wrapper and returns Items, so the text
 * must have the shape {"Items":[...]}.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WelneRo.JsonUtilities
{
    public sealed class JsonUtilityArray
    {
        [System.Serializable]
        private class WrapperArray<T>
        {
            /// <summary>
            /// The field name is the JSON key; renaming it stops older text from loading.
            /// </summary>
            public T[] Items;
        }

        /// <summary>
        /// T must be something JsonUtility can serialize, such as a [Serializable] class or struct
        /// or a primitive.
        /// </summary>
        public static T[] FromJson<T>(string json)
        {
            WrapperArray<T> wrapper = JsonUtility.FromJson<WrapperArray<T>>(json);
            return wrapper.Items;
        }

        public static string ToJson<T>(T[] array)
        {
            WrapperArray<T> wrapper = new WrapperArray<T>();
            wrapper.Items = array;
            return JsonUtility.ToJson(wrapper);
        }

        public static string ToJson<T>(T[] array, bool prettyPrint)
        {
            WrapperArray<T> wrapper = new WrapperArray<T>();
            wrapper.Items = array;
            return JsonUtility.ToJson(wrapper, prettyPrint);
        }
    }

    /// <summary>
    /// Same wrapping as JsonUtilityArray, but for List&lt;T&gt;.
    /// </summary>
    public static class JsonUtilityList
    {
        [System.Serializable]
        private class WrapperList<T>
        {
            public List<T> Items;
        }

        public static List<T> FromJson<T>(string json)
        {
            WrapperList<T> wrapper = JsonUtility.FromJson<WrapperList<T>>(json);
            return wrapper.Items;
        }

        public static string ToJson<T>(List<T> list)
        {
            WrapperList<T> wrapper = new WrapperList<T>();
            wrapper.Items = list;
            return JsonUtility.ToJson(wrapper);
        }

        public static string ToJson<T>(List<T> list, bool prettyPrint)
        {
            WrapperList<T> wrapper = new WrapperList<T>();
            wrapper.Items = list;
            return JsonUtility.ToJson(wrapper, prettyPrint);
        }
    }
}
