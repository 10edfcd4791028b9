/*
 * Reads a property from an object treated as a string-keyed dictionary, returning null instead of
 * throwing when the object isn't a dictionary, the key is absent or the lookup fails.
 */
using System;
using System.Collections.Generic;


namespace RemoteManagement.Channels {
    public static class JavaScriptSerializerObjectExtensions {
        public static object JsonPropertyValue(this object obj, string key) {
            try {
                IDictionary<string, object> collection = obj as IDictionary<string, object>;
                if (collection == null)
                    return null;

                object value;
                // A missing key and a key mapped to null both give null, so callers cannot tell
                // them apart.
                if (!collection.TryGetValue(key, out value))
                    return null;

                return value;
            } catch (Exception) {
                return null;
            }
        }

        public static IDictionary<string, object> JsonPropertyNames(this object obj) {
            try {
                IDictionary<string, object> names = obj as IDictionary<string, object>;
                if (names == null)
                    return null;

                return names;

            } catch (Exception) {
                return null;
            }
        }
    }
}
