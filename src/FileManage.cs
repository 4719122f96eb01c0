/*
 * Reads and writes text and XML files, optionally encrypted with a password, for game data under
 * the streaming assets path and player saves under the persistent data path. Reads go through WWW
 * unless the static isReadPlayer flag is set, which GetUserFile turns on for player files and off
 * again before falling back to the game data copy. Saving writes the main save plus, at most once
 * per three-minute slot, a User_ backup; loading tries the main save, then other files newest
 * first, then the shipped file.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;
using System.Runtime.InteropServices;

public class FileManage
{
	#region default
	/// <summary>
	/// Shared across calls, so the read path follows the last GetUserFile call.
	/// </summary>
	private static bool isReadPlayer = false;
	[DllImport("erpaojni")]
	private static extern string getSysPwd();
	
	private static string m_syspwd;
	private static string dataPath = string.Empty;
	private static string persistentDataPath = string.Empty;
	
	
	public static bool WriteFile(string path,string fileName,string info)
	{
		StreamWriter sw;
		// CreateText creates the file or truncates an existing one, so both branches overwrite.
		FileInfo t  = new FileInfo(path+"/"+fileName);
		if(!t.Exists)
		{
			sw = t.CreateText();
		 }
		 else
		 {
		 	sw = t.CreateText();
		 }
		 
		  sw.WriteLine(info);
		  sw.Flush();
		  sw.Close();
		  sw.Dispose();
		  return true;
		 
	}
	public static string ReadFile(string path,string fileName)
	{
		WWW www = new WWW(path+"/"+fileName);
		// Blocks the caller until the request finishes.
		while(!www.isDone){}
		return www.text;
	}

	public static string ReadFileByWin(string path,string fileName)
	{
		StreamReader sr = null;
		try
		{
			sr = File.OpenText(path+"/"+fileName);
		}
		catch(Exception)
		{
			// A file that cannot be opened yields null, which callers treat as missing.
			return null;
		}
	
		StringBuilder strBuilder = new StringBuilder();
		strBuilder.Append(sr.ReadToEnd());
		sr.Close();
	 	sr.Dispose();
	 	return strBuilder.ToString();
	}

	public static bool WriteEncryptFile(string path,string fileName,string info,string pwd)
	{
		string enD = DESC_.EncryptWithCheck(pwd, info);
		if(enD == null || string.Empty.Equals(enD))
		{
			return false;
		}
		return WriteFile(path,fileName,enD);
		
	}
	
	public static string ReadDecryptFile(string path,string fileName,string pwd)
	{
		 string str = string.Empty;
		 if(isReadPlayer)
		 {
		 	str = ReadFileByWin(path,fileName);
		 }
		 else
		 {
		 	str = ReadFile(path,fileName);
		 
		 }
		 if(str == null || string.Empty.Equals(str))
		 {
		 	return null;
		 }
		 string reD = DESC_.DecryptWithCheck(pwd, str);
		 if(reD == null || string.Empty.Equals(reD))
		 {
		 	return null;
		 }
		 return reD;
	}
	
	public static XmlDocument GetXML(string path,string fileName,string pwd)
	{
		string info = null;
		if(pwd == null || string.Empty.Equals(pwd))
		{
			info = ReadFile(path,fileName);
		}
		else
		{
			info = ReadDecryptFile(path,fileName,pwd);
		}
		
		if(info == null || string.Empty.Equals(info))
		{
			return null;
		}
		
		XmlDocument doc = new XmlDocument();
		// With no resolver, no external entities or DTDs are fetched; LoadXml still throws on
		// malformed text.
		doc.XmlResolver = null;
		doc.LoadXml(info);
		
		return doc;
	}
	
	public static bool SavaXML(string path,string fileName,string pwd,XmlDocument xmlDoc)
	{
	
		if(xmlDoc == null)
		{
			return false;
		}
		string info = xmlDoc.InnerXml;
		
		return WriteEncryptFile(path,fileName,info,pwd);
	
	}
	#endregion
	
	#region additional
	public static string GetSystemPath()
	{
		if(string.IsNullOrEmpty(dataPath))
		{
		dataPath = Application.streamingAssetsPath;
		}
		return dataPath;
	}
	
	
	public static string GetUserPath()
	{
		if(string.IsNullOrEmpty(persistentDataPath))
		{
		persistentDataPath = Application.persistentDataPath;
		}
		return persistentDataPath;
	}

	public static string GetSystemPwd()
	{
		if(string.IsNullOrEmpty(m_syspwd))
		{
			// The password comes from the native library and is cached once it is non-empty.
			m_syspwd = getSysPwd();
		}
		return m_syspwd;
	}
	
	public static XmlDocument GetSystemFile(string fileName)
	{
		return GetXML(GetSystemPath(),fileName,GetSystemPwd());
	}

	public static XmlDocument GetSystemNoEncryptFile(string fileName)
	{
		return GetXML(GetSystemPath(),fileName,null);
	}
	
	public static bool EncryptSystemFile(string inputFileName,string outputFileName)
	{
		string info = ReadFile(GetSystemPath(),inputFileName);
		return WriteEncryptFile(GetSystemPath(),outputFileName,info,GetSystemPwd());
	}
	
	public static XmlDocument GetUserFile(string fileName,string pwd)
	{
		isReadPlayer = true;
		XmlDocument doc = null;
		DateTime time = DateTime.Now;
		if(doc == null)
		{
			try
			{
				 FileInfo t = new FileInfo(GetUserPath()+"/"+fileName);
				 // A file stamped later than now is skipped.
				 if(t!= null && DateTime.Compare(t.CreationTime,time) <= 0)
				{
				 	doc = GetXML(GetUserPath(),fileName,pwd);
	 			}
	 	}
	 		catch(Exception)
	 		{
	 		}
		}
		bool isOk = false;
		int count = 0;
		if(doc == null)
		{
			DirectoryInfo info = new DirectoryInfo(GetUserPath());
			 FileInfo[] infoArray = info.GetFiles();  
        	// Newest first, so the first readable backup wins and backups beyond the 48 newest are
        	// deleted.
        	Array.Sort(infoArray,delegate(FileInfo x,FileInfo y){return y.CreationTime.CompareTo(x.CreationTime);});
			foreach(FileInfo fileObj in infoArray)
			{
				if(fileObj.Name != fileName && fileObj.Name.StartsWith("User_")) count++;
				 // Any file in the folder, not only User_ backups, is tried until one parses;
				 // parse errors just move on.
				 if(doc == null && DateTime.Compare(fileObj.CreationTime,time) <= 0)
				 {
				 	try
				 	{
				 		doc = GetXML(GetUserPath(),fileObj.Name,pwd);
				 	}
				 	catch(Exception)
				 	{
				 		doc = null;
				 	}
				 }
				 // Decrementing keeps count at 48, so every later backup in the list is also
				 // deleted.
				 if(count>48)
				 {
				 	count--;
				 	File.Delete(GetUserPath()+"/"+fileObj.Name);
				 }
			}
			isOk = true;
		}
		// When the main save loaded, this pass only prunes backups.
		if(!isOk)
		{
			DirectoryInfo info = new DirectoryInfo(GetUserPath());
			 FileInfo[] infoArray = info.GetFiles();  
        	Array.Sort(infoArray,delegate(FileInfo x,FileInfo y){return y.CreationTime.CompareTo(x.CreationTime);});
			foreach(FileInfo fileObj in infoArray)
			{
				if(fileObj.Name != fileName && fileObj.Name.StartsWith("User_")) count++;
				 if(count>48)
				 {
				 	count--;
				 	File.Delete(GetUserPath()+"/"+fileObj.Name);
				 }
			}
		}
		if(doc == null)
		{
			isReadPlayer = false;
			doc = GetSystemFile(fileName);
		}
		return doc;
	}
	
	public static bool SaveUserFile(string fileName,string data,string pwd)
	{
		DateTime nowDate = DateTime.Now;
		// Fields are joined without padding; minute / 3 puts minutes 6 to 8 in slot 2, giving one
		// backup per three-minute window.
		string bakFilename = string.Format("User_{0}{1}{2}{3}{4}",nowDate.Year,nowDate.Month,nowDate.Day,nowDate.Hour,nowDate.Minute/3);
		FileInfo t  = new FileInfo(GetUserPath()+"/"+bakFilename);
		// An existing backup for the slot is kept, not overwritten.
		if(!t.Exists)
		{
			WriteEncryptFile(GetUserPath(),bakFilename,data,pwd);
		}

		return WriteEncryptFile(GetUserPath(),fileName,data,pwd);
	}
	
	public static bool JudNewUser()
	{
		try
		{
			StreamWriter sw;
			// The marker file decides the answer: when missing it is created and true is returned,
			// when present false.
			FileInfo t  = new FileInfo(GetUserPath()+"/"+"guide");
			if(!t.Exists)
			{
				sw = t.CreateText();
				sw.WriteLine("请勿删除");
				sw.Flush();
				sw.Close();
			 	sw.Dispose();
			 	return true;
			 }
			 else
			 {
			 	return false;
			 }
		}
		catch(Exception)
		{
			// Any failure removes the marker and reports a new user.
			File.Delete(GetUserPath()+"/"+"guide");
			 return true;
		}
	}
	#endregion
}
