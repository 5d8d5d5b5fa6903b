/*
 * Wraps a media file's type and raw bytes with an optional hash, WawiId and size given at
 * construction; when no hash is given, it is computed from the content on first read and then
 * reused.
 */
using log4net;
using System;

namespace Draderel.Common.Upload
{
	public class MediaFile
	{
		private String _hash;

		public MediaFile(MediaFileType type, Byte[] content, String hash = null, Int64 wawiId = 0, Int64 size = 0)
		{
			this.Type = type;
			this.Content = content;

			if (hash.HasContent())
			{
				this.Hash = hash;
			}

			// Values of zero or below leave WawiId and Size at 0.
			if (wawiId > 0)
			{
				this.WawiId = wawiId;
			}

			if (size > 0)
			{
				this.Size = size;
			}
		}

		public MediaFileType Type { get; }

		public Byte[] Content { get; }

		public String Hash
		{
			get
			{
				if (_hash.IsNullOrEmpty())
				{
					_hash = MediaUploadTask.GetFileHash(Content);
				}

				return _hash;
			}
			private set
			{
				_hash = value;
			}
		}

		public String Extension
		{
			get
			{
				return "." + Type.ToString().ToLower();
			}
		}

		public Int64 WawiId { get; }

		public Int64 Size { get; }
	}
}
