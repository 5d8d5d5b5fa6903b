/*
 * Serializes a value with DataContractSerializer for its declared type T into a memory stream,
 * rewinds that stream and reads it back as XML text.
 */
using System.IO;
using System.Runtime.Serialization;

namespace Draderel.Utils
{
    public static class DebugUtils
	{
		public static string SerializeObject<T>( T objectToSerialize )
		{
			using ( MemoryStream memStream = new MemoryStream() )
			{
				var serializer = new DataContractSerializer( typeof( T ) );
				serializer.WriteObject( memStream, objectToSerialize );
				memStream.Seek( 0, SeekOrigin.Begin );

				using ( var reader = new StreamReader( memStream ) )
				{
					return reader.ReadToEnd();
				}
			}
		}
	}
}
