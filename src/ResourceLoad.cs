/*
 * Loads the main asset of an asset bundle in the app's packed assets, first unpacking an
 * LZMA-compressed .zip copy beside it when the bundle itself is absent, and offers the matching
 * compressor. The compressed layout is the 5 coder property bytes, an 8-byte uncompressed length,
 * then the LZMA stream, and both methods keep that order.
 */
using System.IO;
using UnityEngine;

public class ResourceLoad : MonoBehaviour
{
	private static readonly string PathURL =  "jar:file://" + Application.dataPath + "!/assets/";
	
    public static Object Load(string ResourceName)
    {
    	string sName = PathURL+ResourceName+".assetbundle";
    	if(!File.Exists(sName))
    	{
    		string compressName = PathURL+ResourceName+".zip";
    		if(File.Exists(compressName))
    		{
    			DecompressFileLZMA(PathURL+ResourceName+".zip",sName);
    			return CreateFromFile(sName);
    		}
    		else{
    			// Neither the bundle nor its compressed copy exists.
    			return null;
    		}
    		
    	}
    	else
    	{
    		return CreateFromFile(sName);
    	}
    	
    }

	private static Object CreateFromFile(string sPathURL)
	{
		AssetBundle assetBundle = AssetBundle.CreateFromFile(sPathURL);
	    // A copy of the main asset is returned; unloading with false frees the bundle but keeps
	    // assets already loaded from it.
	    Object obj = Instantiate(assetBundle.mainAsset);
	    assetBundle.Unload(false);
	    return obj;
	}

	public static void CompressFileLZMA(string inFile, string outFile)
	{
	    SevenZip.Compression.LZMA.Encoder coder = new SevenZip.Compression.LZMA.Encoder();
	    FileStream input = new FileStream(inFile, FileMode.Open);
	    FileStream output = new FileStream(outFile, FileMode.Create);

	    // Write the encoder properties
	    coder.WriteCoderProperties(output);
	    // Write the decompressed file size.
	    output.Write(System.BitConverter.GetBytes(input.Length), 0, 8);
	    // Encode the file.
	    coder.Code(input, output, input.Length, -1, null);
	    output.Flush();
	    output.Close();
	    input.Close();
	}
	
	private static void DecompressFileLZMA(string inFile, string outFile)
	{
	    SevenZip.Compression.LZMA.Decoder coder = new SevenZip.Compression.LZMA.Decoder();
	    FileStream input = new FileStream(inFile, FileMode.Open);
	    FileStream output = new FileStream(outFile, FileMode.Create);

	    // Read the decoder properties
	    byte[] properties = new byte[5];
	    input.Read(properties, 0, 5);
	   
	    // Read in the decompress file size.
	    byte[] fileLengthBytes = new byte[8];
	    input.Read(fileLengthBytes, 0, 8);
	    // The stored length tells the decoder how many bytes to produce.
	    long fileLength = System.BitConverter.ToInt64(fileLengthBytes, 0);
	   
	    coder.SetDecoderProperties(properties);
	    coder.Code(input, output, input.Length, fileLength, null);
	    output.Flush();
	    output.Close();
	    input.Close();
	}
	
	public static void UnLoadResource()
	{
		// Frees loaded assets that nothing references anymore.
		Resources.UnloadUnusedAssets();
	}
}
