/*
 * A Json.NET converter for string values. On write, non-empty strings are encrypted with the
 * configured AES password key; on read, they are decrypted. The key comes from the service
 * container on every call. Null or empty strings are written as JSON null.
 */
using Newtonsoft.Json;
using JaldeMex.Omega.Modules.AESEncrypteDecrypte;
using JaldeMex.Omega.Configuration;
using System;

namespace JaldeMex.Omega.Services.Converters
{
	public class EncryptionJsonConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(string);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			var text = (string)value;
			if (string.IsNullOrEmpty(text))
			{
				writer.WriteNull();
				return;
			}

			IConfigSettings configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
			string encryptedText = AESEncrypteDecrypte.EncrypteStringWithPassword(text, configSettings.PasswordAESKey);
			writer.WriteValue(encryptedText);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			var text = reader.Value as string;
			// Null or empty values pass through unchanged as the raw reader value.
			if (string.IsNullOrEmpty(text))
				return reader.Value;
			try
			{
				IConfigSettings configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
				return AESEncrypteDecrypte.DecrypteStringWithPassword(text, configSettings.PasswordAESKey);
			}
			catch
			{
				return text;
			}
		}
	}
}
