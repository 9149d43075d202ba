// Stand-in for the Unity engine's JsonUtility: writes and reads the public and [SerializeField]
// fields (not properties), calls ISerializationCallbackReceiver around it, and hands the JSON
// text to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        class FieldResolver : DefaultContractResolver
        {
            protected override JsonContract CreateContract(Type objectType)
            {
                // A receiver such as a serializable dictionary is written as an object with its fields.
                if (!typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType))
                {
                    return base.CreateContract(objectType);
                }
                var contract = CreateObjectContract(objectType);
                contract.OnSerializingCallbacks.Add((o, context) => ((ISerializationCallbackReceiver)o).OnBeforeSerialize());
                contract.OnDeserializedCallbacks.Add((o, context) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
                return contract;
            }

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                // Like Unity, multidimensional arrays are not written.
                var fields = new List<MemberInfo>();
                for (var type = objectType; type != null && type != typeof(object); type = type.BaseType)
                {
                    // Unlike Unity, which skips readonly fields and fields whose class lacks
                    // [Serializable], this filter keeps public readonly fields (CreateProperty
                    // then makes them writable) and never checks for [Serializable].
                    fields.AddRange(type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => ((f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute))) || f.IsDefined(typeof(SerializeField))) && !(f.FieldType.IsArray && f.FieldType.GetArrayRank() > 1)));
                }
                return fields;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }
    }
}
