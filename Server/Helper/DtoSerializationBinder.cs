using System;
using System.Collections.Generic;
using EltaZo.Libraries.Data.DataTransferObjects;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Server.Helper
{
	/// <summary>
	/// Resolves the type names that clients send only to the data transfer objects and lists of
	/// them, so a message can't make the server build any other type.
	/// </summary>
	public class DtoSerializationBinder : DefaultSerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			var type = base.BindToType(assemblyName, typeName);
			if (!IsDto(type))
				throw new JsonSerializationException($"Type {typeName} is not allowed.");

			return type;
		}

		private static bool IsDto(Type type)
		{
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return IsDto(type.GetGenericArguments()[0]);

			return type.Assembly == typeof(CommandBaseDto).Assembly && type.Namespace == typeof(CommandBaseDto).Namespace;
		}
	}
}
