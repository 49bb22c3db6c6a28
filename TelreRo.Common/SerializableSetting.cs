/*
 * Pairs a string key with any object and carries it through .NET serialization. GetObjectData
 * turns the object into a byte array with its own BinaryFormatter and stores it next to the key,
 * and the protected constructor reads both entries back and turns the bytes into an object again.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace TelreRo.Common
{
	[Serializable]
	internal class SerializableSetting : System.Runtime.Serialization.ISerializable
	{
		private object _data;
		private string _key;
		
		public SerializableSetting(string key, object data)
		{
			_key = key;
			_data = data;
		}

		/// <summary>
		/// When Data was null, no data entry was written, so GetValue throws
		/// SerializationException; the catch runs after the key is set, which leaves Data null.
		/// </summary>
		protected SerializableSetting(SerializationInfo info, StreamingContext context)
		{
			try
			{
				_key = info.GetString("key");

				// deserialize the data here
				byte[] buffer = (byte[])info.GetValue("data", typeof(System.Array));
				MemoryStream stream = new MemoryStream(buffer);
				BinaryFormatter binaryFormatter = new BinaryFormatter();				
				_data = binaryFormatter.Deserialize(stream);	
			}
			catch (SerializationException)
			{
				// if this serialization fails, move on to defaults
			}
		}

		public object Data
		{
			get
			{
				return _data;
			}
			set
			{
				_data = value;
			}
		}

		public string Key
		{
			get
			{
				return _key;
			}
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("key", this.Key);

			if (_data != null)
			{
				// serialize the complex data here
				MemoryStream stream = new MemoryStream();
				BinaryFormatter bform = new BinaryFormatter();
				bform.Serialize(stream, _data);
				stream.Flush();
				byte[] buffer = stream.ToArray();
				info.AddValue("data", buffer);
			}
			
		}

	}
}
