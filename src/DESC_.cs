/*
 * Two text encodings, both Base64 and both giving null instead of throwing on null input or any
 * failure. Save text is AES-CBC encrypted under the SHA-256 of the password, with a random IV in
 * front and a SHA-256 of the text inside, so a wrong password or damaged data is caught. Short
 * in-memory values are XOR-masked behind a one-byte checksum.
 */
using System;
using System.Text;
using System.Security.Cryptography;

// 存档加密与内存数值编码
public static class DESC_ {

	#region 存档

	// AES keyed by SHA256(pwd); the plaintext carries its own SHA256 so a wrong key or a damaged file gives null.
	public static string EncryptWithCheck(string pwd, string text)
	{
		if(pwd == null || text == null)
			return null;
		try {
			byte[] data = Encoding.UTF8.GetBytes(text);
			byte[] hash = SHA256.HashData(data);
			// The plaintext is the 32-byte hash followed by the UTF-8 text. The output is the
			// 16-byte IV followed by the ciphertext.
			byte[] plain = new byte[hash.Length + data.Length];
			Buffer.BlockCopy(hash, 0, plain, 0, hash.Length);
			Buffer.BlockCopy(data, 0, plain, hash.Length, data.Length);
			using(Aes aes = Aes.Create()) {
				aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(pwd));
				// A fresh IV per call makes the same text encrypt differently each time.
				aes.GenerateIV();
				byte[] enc = aes.EncryptCbc(plain, aes.IV);
				byte[] outp = new byte[aes.IV.Length + enc.Length];
				Buffer.BlockCopy(aes.IV, 0, outp, 0, aes.IV.Length);
				Buffer.BlockCopy(enc, 0, outp, aes.IV.Length, enc.Length);
				return Convert.ToBase64String(outp);
			}
		}
		catch(Exception) {
			return null;
		}
	}

	public static string DecryptWithCheck(string pwd, string text)
	{
		if(pwd == null || text == null)
			return null;
		try {
			byte[] all = Convert.FromBase64String(text.Trim());
			if(all.Length < 16 + 32)
				return null;
			using(Aes aes = Aes.Create()) {
				aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(pwd));
				byte[] iv = new byte[16];
				Buffer.BlockCopy(all, 0, iv, 0, 16);
				// A wrong key usually fails the padding check and throws into the catch. When it
				// doesn't, the hash comparison below still rejects it.
				byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(all, 16, all.Length - 16), iv);
				if(plain.Length < 32)
					return null;
				byte[] hash = SHA256.HashData(new ReadOnlySpan<byte>(plain, 32, plain.Length - 32));
				for(int i = 0; i < 32; i++) {
					if(hash[i] != plain[i])
						return null;
				}
				return Encoding.UTF8.GetString(plain, 32, plain.Length - 32);
			}
		}
		catch(Exception) {
			return null;
		}
	}

	#endregion

	#region 内存数值

	static readonly byte[] m_mask = { 0x5A, 0xC3, 0x17, 0x8E, 0x39, 0xF4, 0x62, 0xAD };

	// The first byte is a checksum of the text, so text not made here decodes to null.
	public static string EncryptStaticData(string text)
	{
		if(text == null)
			return null;
		byte[] data = Encoding.UTF8.GetBytes(text);
		byte[] outp = new byte[data.Length + 1];
		byte sum = 0x6B;
		for(int i = 0; i < data.Length; i++) {
			sum = (byte)(sum * 31 + data[i]);
			// XOR with the same mask entry and index undoes itself, so decoding repeats this exact
			// step. Byte 8 reuses mask entry 0 but is also XORed with 8.
			outp[i + 1] = (byte)(data[i] ^ m_mask[i % m_mask.Length] ^ (byte)i);
		}
		outp[0] = sum;
		return Convert.ToBase64String(outp);
	}

	public static string DecryptStaticData(string text)
	{
		if(text == null)
			return null;
		try {
			byte[] all = Convert.FromBase64String(text);
			if(all.Length < 1)
				return null;
			byte[] data = new byte[all.Length - 1];
			byte sum = 0x6B;
			for(int i = 0; i < data.Length; i++) {
				data[i] = (byte)(all[i + 1] ^ m_mask[i % m_mask.Length] ^ (byte)i);
				sum = (byte)(sum * 31 + data[i]);
			}
			return sum == all[0] ? Encoding.UTF8.GetString(data) : null;
		}
		catch(Exception) {
			return null;
		}
	}

	#endregion
}
