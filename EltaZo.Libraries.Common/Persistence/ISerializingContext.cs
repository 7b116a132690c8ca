/*
 * The contract shared by the saving and loading contexts: an object describes its data once, in
 * Serialize, passing each field by ref under a name, and the saver reads the field while the
 * loader assigns it. Names must match on both sides, and any defaults given must be the same,
 * because the saver leaves out values equal to them and the loader fills them back in.
 */
using System.Collections.Generic;

namespace EltaZo.Libraries.Common.Persistence
{
    public interface ISerializingContext
    {
        /// <summary>
        /// Lets an object branch where saving and loading must differ.
        /// </summary>
        bool IsSaving { get; }
        bool IsLoading { get; }

        void Serialize<T>(string name, ref T obj) where T : ISerializable;
        void Serialize<T>(string name, ref List<T> items) where T : ISerializable;
        void Serialize<T>(string name, ref Dictionary<int, List<T>> items) where T : ISerializable;
        void Serialize(string name, ref Dictionary<int, List<string>> items);
        void Serialize<T>(string name, ref Dictionary<int, T[]> items) where T : ISerializable;
        void Serialize(string name, ref Dictionary<string, List<int>> items);
        void Serialize<T1, T2>(string name, ref Dictionary<T1, T2> items) where T1 : ISerializable where T2 : ISerializable;
        void Serialize<T>(string name, ref HashSet<T> items) where T : ISerializable;
        void Serialize(string name, ref bool value);
        void Serialize(string name, ref bool value, bool defaultValue);
        void Serialize(string name, ref int value);
        void Serialize(string name, ref int value, int defaultValue);
        void Serialize(string name, ref float value);
        void Serialize(string name, ref float value, float defaultValue);
        void Serialize(string name, ref string value);
        void Serialize(string name, ref string value, string defaultValue);
    }
}
