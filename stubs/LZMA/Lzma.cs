// Stands in for the 7-Zip LZMA SDK coders (SevenZip.Compression.LZMA), handing on to SharpCompress's LzmaStream.
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip
{
	/// <summary>
	/// Declares no members in this stub, unlike the SDK's ICodeProgress with its SetProgress;
	/// neither coder here reports progress.
	/// </summary>
	public interface ICodeProgress
	{
	}
}

namespace SevenZip.Compression.LZMA
{
	public class Encoder
	{
		LzmaEncoderProperties m_props = new LzmaEncoderProperties();

		public void WriteCoderProperties(Stream outStream)
		{
			using (var s = new LzmaStream(m_props, false, new MemoryStream()))
			{
				outStream.Write(s.Properties, 0, s.Properties.Length);
			}
		}

		public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
		{
			using (var s = new LzmaStream(m_props, false, outStream))
			{
				Copy(inStream, s, inSize);
			}
		}

		internal static void Copy(Stream from, Stream to, long size)
		{
			byte[] buf = new byte[81920];
			while (size != 0)
			{
				int n = from.Read(buf, 0, size < 0 || size > buf.Length ? buf.Length : (int)size);
				if (n <= 0)
				{
					break;
				}
				to.Write(buf, 0, n);
				if (size > 0)
				{
					size -= n;
				}
			}
		}
	}

	public class Decoder
	{
		byte[] m_props;

		public void SetDecoderProperties(byte[] properties) { m_props = properties; }

		public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
		{
			using (var s = new LzmaStream(m_props, inStream, -1, outSize))
			{
				Encoder.Copy(s, outStream, outSize);
			}
		}
	}
}
