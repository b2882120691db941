// Stand-in for the P31 REST kit's JsonData Integer: a JSON number that may be absent (null).
using System;
using Newtonsoft.Json;

namespace Com.P31.Union.RestModule.JsonData
{
	[JsonConverter(typeof(Integer.Converter))]
	public class Integer
	{
		public readonly int value;

		public Integer(int value)
		{
			this.value = value;
		}

		public static implicit operator Integer(int value)
		{
			return new Integer(value);
		}

		public static implicit operator int(Integer integer)
		{
			return integer.value;
		}

		public class Converter : JsonConverter
		{
			public override bool CanConvert(Type objectType)
			{
				return objectType == typeof(Integer);
			}

			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				return reader.Value == null ? null : new Integer(Convert.ToInt32(reader.Value));
			}

			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			{
				writer.WriteValue(((Integer)value).value);
			}
		}
	}
}
