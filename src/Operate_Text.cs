/*
 * Static file helpers for the client: reading and writing UTF-8 text, saving PNG textures,
 * creating parent folders, and loading textures from disk or Resources. Writes go through
 * WriteFile, which sends text to WriteFilestr and textures to SaveSomething; these return 1 for
 * success and 0 for failure, with -1 for an append to a missing file. Deal_LocalAccount keeps the
 * saved account list in Global_Variable.account and rewrites the whole list to AccountPath after
 * each change. GetTexture and SaveTexture work on files under DLTexturePath.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public enum IO_Type{
	APPEND,
	REPLACE
}
	public enum File_Type{
	PNG,
	XML,
	JSON,
	STRING
}
		
// 操作指令集类
public class Operate_Text:MonoBehaviour {
	public Operate_Text(){
	}

	//本地账号修改
	public static void Deal_LocalAccount(Account tmp){

		// If there is no stored list or no last login, a new list tagged with the device id and
		// holding only tmp replaces Global_Variable.account, dropping any entries it had.
		if (Global_Variable.account==null || Global_Variable.account.GetLastLogin()==null) {
			AccountList ac =new AccountList();
			ac.accountlist= new System.Collections.Generic.List<Account>();
			ac.onlystr=SystemInfo.deviceUniqueIdentifier;
			ac.accountlist.Add(tmp);
			Global_Variable.account=ac;
			Operate_Text.WriteFile<string>(Global_Variable.AccountPath,ac.Serialized().ToString(),IO_Type.REPLACE,File_Type.JSON);
		} else {
			// Otherwise the first entry with the same uname is removed so the account appears
			// once; lqd==1 re-adds it at the end, and any other lqd puts it first.
			int len=Global_Variable.account.accountlist.Count;
			for (int i=0;i<len;i++) {
				if (tmp.uname == Global_Variable.account.accountlist[i].uname) {
					Global_Variable.account.accountlist.RemoveAt(i);
					break;
				}
			}
			if (tmp.lqd==1) {
				Global_Variable.account.accountlist.Add(tmp);
			} else {
				Global_Variable.account.accountlist.Insert(0,tmp);
			}
			// The file is overwritten with the full serialized list.
			Operate_Text.WriteFile<string>(Global_Variable.AccountPath,Global_Variable.account.Serialized().ToString(),IO_Type.REPLACE,File_Type.JSON);
		}

	}


	
	#region 字符串转换
	public static string BytesToUtf8String (byte[] tmp)
	{
		string str = string.Empty;
		// Any decoding exception, including one from a null array, yields an empty string.
		try {
			str = System.Text.Encoding.UTF8.GetString(tmp);
		} catch {
			str=string.Empty;
		}
		return str;
	}
	#endregion

	#region 读取文件  GetFile(文件路径)
	public static string GetFile (string filepath)
	{
		return GetFileStr(filepath);
	}
	#endregion	
	
	#region 写入文件,文件源类型FTYPE  WriteFile<FTYPE>(文件路径,数据值,此写入类型,文件类型)
	//文件源类型FTYPE有：string(String)、texture(Texture2D);
	//写入类型ITYPE有：append(追加)、replace（替换）；
	//文件类型FILE_TYPE有：xml,json（String）、png（Texture2D）、string(String)
	#region 写入文件
	public static int WriteFile<T>(string filepath,T obj,IO_Type type,File_Type ftype)
	{
		string str = string.Empty;
		// JSON, XML and STRING all cast obj to string; a non-string obj becomes null, which makes
		// GetBytes throw inside WriteFilestr and return 0.
		if(ftype==File_Type.JSON || ftype==File_Type.XML)
		{
			str = obj as string;
			return WriteFilestr(filepath, str, type);
		}
		else if(ftype==File_Type.PNG)
		{
			// PNG needs a Texture2D; a null texture throws here, and no catch in this method
			// handles it.
			Texture2D texture=obj as Texture2D;
			byte[] d=texture.EncodeToPNG();
			return SaveSomething(filepath,d);
		}
		else if(ftype==File_Type.STRING)
		{
			str=obj as string;
			return WriteFilestr(filepath,str,type);
		}
		// Reached only for a File_Type value outside the four branches, which returns 0.
		GC.Collect();
		return 0;
	}
	#endregion	
	#endregion
	
	#region 读取文件
	/// <summary>
	/// This parameterless overload returns an empty string without reading anything.
	/// </summary>
	public static string GetFileStr( )
	{
		string file=string.Empty;
		return file;
	}
	static string GetFileStr( string filepath )
	{
		string file=string.Empty;
		
		try {
			// A missing file or any read error yields an empty string, so callers can't tell an
			// empty file from a failure.
			if (File.Exists(filepath))
			{
				FileStream fs = File.OpenRead(filepath);
				byte[] data = new byte[fs.Length];
				fs.Read(data, 0, (int)fs.Length);
				file = System.Text.Encoding.UTF8.GetString(data);
				fs.Close();
			}
		}
		catch {
			file=string.Empty;
			}			
		return file;
	}
	#endregion

#region 写入文件
/// <summary>
/// 写入字符串
/// </summary>
/// <param name="filepath">文件路径.</param>
/// <param name="con">文件内容.</param>
/// <param name="type">写入类型</param>
static int WriteFilestr(string filepath, string con, IO_Type type)
	{
		try
		{
			byte[] data = System.Text.Encoding.UTF8.GetBytes(con);
			// REPLACE creates the parent folder, deletes any existing file and writes a new one.
			if(type==IO_Type.REPLACE)
			{
				MakeFileDir(filepath);
				if (File.Exists(filepath))
				{
					File.Delete(filepath);
				}
				FileStream fs = File.Create(filepath);
				fs.Write(data, 0, data.Length);
				fs.Close();
			}
			else if(File.Exists(filepath))
			{
				// APPEND writes only to a file that already exists; the bytes go straight to the
				// FileStream, and closing the StreamWriter also closes it.
				FileStream fs = new FileStream(filepath, FileMode.Append);
				StreamWriter sw = new StreamWriter(fs);
				fs.Write(data, 0, data.Length);
				sw.Close();
				fs.Close();
			}
			else
			{
				// Appending to a missing file returns -1 instead of creating the file.
				return -1;
			}
			return 1;
		}
		catch
		{
			// Any IO or encoding exception, including one from a null con, returns 0.
			return 0;
		}
	}

static int SaveSomething(string filepath, byte[] data)
	{
		try
		{
			
			MakeFileDir(filepath);
			if (File.Exists(filepath))
			{
				File.Delete(filepath);
			}
			// The old file is deleted before this size check, so data under 1000 bytes leaves no
			// file at all and returns 0.
			if (data.Length<1000)
			{
				return 0;
			}
			File.WriteAllBytes(filepath, data);
			return 1;
		}
		catch
		{
			return 0;
		}
	}
#endregion
	
static  void MakeFileDir(string filepath) 
{
	string dir = GetFileDir(filepath);
	MakeDir(dir);
}

static void MakeDir(string path)
{
	if (!Directory.Exists(path))
	{
		Directory.CreateDirectory(path);
	}
}

static  string GetFileDir(string filepath)
	{
		// Takes everything before the last '/', so "a/b/c.json" gives "a/b"; a path without '/'
		// makes Substring throw, and the writers' catch blocks turn that into 0.
		return filepath.Substring(0, filepath.LastIndexOf('/'));
	}
	
	#region 读取文件
	public static byte[] GetFileData(string filepath)
	{
		// Returns null when the file is missing or cannot be opened.
		byte[] data=null;
		try
		{
			if (File.Exists(filepath))
			{
				FileStream fs = File.OpenRead(filepath);
				data = new byte[fs.Length];
				fs.Read(data, 0, (int)fs.Length);
				fs.Close();
			}
		}
		catch
		{
		}			
		return data;
	}
	#endregion

public static Texture2D GetTextureFromLocal(string path)
{	
	string fileFullPath=path;
	
	// A file on disk wins; if it is missing or LoadImage rejects its bytes, the path is retried as
	// a Resources asset.
	if(System.IO.File.Exists(fileFullPath)){
		Texture2D t=new Texture2D(1,1);
		if(t.LoadImage(GetFileData(fileFullPath)))
		{
			return t;
		}
	}
	
	int lenP=path.Length;

	string leng = path;
	// Resources.Load takes no extension, so a lowercase ".png" or ".jpg" ending is stripped and
	// "ui/bg.png" becomes "ui/bg"; paths of four characters or fewer are used unchanged.
	if(lenP>4)
	{
		leng = path.Substring(lenP-4,4);
	}
	if(leng.Equals(".png") || leng.Equals(".jpg"))
	{
		path = path.Substring(0,lenP-4);

	}

	try
	{
		// Resources.Load returns null when no such texture asset exists.
		return Resources.Load<Texture2D>(path);
	}
	catch{}
	
	return null;
}


public static bool isFileExist(string path)
	{
		if(System.IO.File.Exists(path))
		{
			return true;
		}
		
		return false;
		
	}


public static void GetTexture(string picName)
	{
		try
		{
			// The texture is registered in the asset manager under picName only if the file exists
			// under DLTexturePath and decodes; otherwise nothing is added.
			if(isFileExist(Global_Variable.DLTexturePath+picName))
			{
				Texture2D texture2 = new Texture2D(1,1);
				
				if(texture2.LoadImage(GetFileData(Global_Variable.DLTexturePath+picName)))
				{
					Engine001.Instance.assetMgrIO.AddTexture2D(picName,texture2);
				}
			}
			
			
		}
		catch
		{
			Debug.LogError("GetTexture error:"+picName);
		}
	}

public static void SaveTexture(string picName,Texture2D texture)
	{
		try
		{
			// WriteFile's return code is not used here; exceptions it throws are logged with
			// picName.
			WriteFile<UnityEngine.Texture2D>(Global_Variable.DLTexturePath+picName,texture,IO_Type.REPLACE,File_Type.PNG);
		}
		catch
		{
			Debug.LogError("SaveTexture error:"+picName);
		}
	} 

}
