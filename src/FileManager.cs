/*
 * Keeps a static table of string keys and string values that is loaded from a file in the app's
 * persistent data folder on the first Awake and written back on OnDestroy. Game options are copied
 * from that table into MyInfo and back as integer entries. Load splits the file into lines and
 * reads each pair of lines as a key and a value, each passed through SecurityScript.Decrypt. Save
 * encrypts each key and value and writes them in the same two-line layout. The isLoad flag makes
 * loading happen once per process, and loadFailed, set when reading throws, stops Save from
 * writing.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FileManager : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance and every static helper shares one table.
	/// </summary>
	[NonSerialized]
	public static Hashtable dataTable = new Hashtable();

	[NonSerialized]
	public static string dataFileName = "data.jen";

	/// <summary>
	/// Set by InitFile before it loads, so a later Awake on any instance skips reloading.
	/// </summary>
	[NonSerialized]
	public static bool isLoad;

	/// <summary>
	/// Set only in LoadFile's catch block; once true, Save writes nothing for the rest of the
	/// process.
	/// </summary>
	[NonSerialized]
	private static bool loadFailed;

	public virtual void Awake()
	{
		// Loading must come first, because InitOption reads its values from the table that
		// InitFile fills.
		InitFile();
		InitOption();
	}

	public virtual void Start()
	{
	}

	public virtual void OnDestroy()
	{
		// Options are copied into the table first so that Save writes them to the file.
		SaveOption();
		Save();
	}

	/// <summary>
	/// Each option's current value in MyInfo is passed as the default, so an option missing from
	/// the file keeps the value set by MyInfo.InitOption. Booleans are read as integers and any
	/// value above zero means true: "2" gives true, while "0" or "-1" gives false.
	/// </summary>
	public virtual void InitOption()
	{
		MyInfo.InitOption();
		int @default = (MyInfo.gGameOptionInfo.mBackMusic ? 1 : 0);
		int @int = GetInt("OptionBackMusic", @default);
		if (@int > 0)
		{
			MyInfo.gGameOptionInfo.mBackMusic = true;
		}
		else
		{
			MyInfo.gGameOptionInfo.mBackMusic = false;
		}
		@default = (MyInfo.gGameOptionInfo.mEffectSound ? 1 : 0);
		@int = GetInt("OptionEffectSound", @default);
		if (@int > 0)
		{
			MyInfo.gGameOptionInfo.mEffectSound = true;
		}
		else
		{
			MyInfo.gGameOptionInfo.mEffectSound = false;
		}
		@default = (MyInfo.gGameOptionInfo.mDirectionKey ? 1 : 0);
		@int = GetInt("OptionDirectionKey", @default);
		if (@int > 0)
		{
			MyInfo.gGameOptionInfo.mDirectionKey = true;
		}
		else
		{
			MyInfo.gGameOptionInfo.mDirectionKey = false;
		}
		@default = (int)MyInfo.gGameOptionInfo.mHUDType;
		@int = GetInt("OptionHUDType", @default);
		// The stored integer is cast straight to the enum without a range check.
		MyInfo.gGameOptionInfo.mHUDType = (EOptionHUDPosition)@int;
		MyInfo.gGameOptionInfo.mSensitivity = GetInt("OptionSensitivity", MyInfo.gGameOptionInfo.mSensitivity);
	}

	public virtual void SaveOption()
	{
		if (MyInfo.gGameOptionInfo.mBackMusic)
		{
			AddInt("OptionBackMusic", 1);
		}
		else
		{
			AddInt("OptionBackMusic", 0);
		}
		if (MyInfo.gGameOptionInfo.mEffectSound)
		{
			AddInt("OptionEffectSound", 1);
		}
		else
		{
			AddInt("OptionEffectSound", 0);
		}
		if (MyInfo.gGameOptionInfo.mDirectionKey)
		{
			AddInt("OptionDirectionKey", 1);
		}
		else
		{
			AddInt("OptionDirectionKey", 0);
		}
		int val = (int)MyInfo.gGameOptionInfo.mHUDType;
		AddInt("OptionHUDType", val);
		AddInt("OptionSensitivity", MyInfo.gGameOptionInfo.mSensitivity);
	}

	/// <summary>
	/// An existing key's value is replaced as given, while a new entry has both its key and its
	/// value trimmed.
	/// </summary>
	public static void AddStr(string key, string val)
	{
		if (dataTable.ContainsKey(key))
		{
			dataTable[key] = val;
		}
		else
		{
			dataTable.Add(key.Trim(), val.Trim());
		}
	}

	/// <summary>
	/// Values are kept as their ToString text, so 5 is stored as "5", and GetInt parses it back.
	/// </summary>
	public static void AddInt(string key, int val)
	{
		if (dataTable.ContainsKey(key))
		{
			dataTable[key] = val.ToString().Trim();
		}
		else
		{
			dataTable.Add(key.Trim(), val.ToString().Trim());
		}
	}

	/// <summary>
	/// Stored as text in the same way as AddInt, and GetFloat parses it back.
	/// </summary>
	public static void AddFloat(string key, float val)
	{
		if (dataTable.ContainsKey(key))
		{
			dataTable[key] = val.ToString().Trim();
		}
		else
		{
			dataTable.Add(key.Trim(), val.ToString().Trim());
		}
	}

	/// <summary>
	/// Returns the entry coerced to a string, or _default only when the key is absent.
	/// </summary>
	public static string GetStr(string key, string _default)
	{
		if (dataTable.ContainsKey(key))
		{
			return (string)Boo.Lang.Runtime.RuntimeServices.Coerce(dataTable[key], typeof(string));
		}
		return _default;
	}

	/// <summary>
	/// Only an absent key returns _default; any stored text is handed to UnityBuiltins.parseInt.
	/// </summary>
	public static int GetInt(string key, int _default)
	{
		if (!dataTable.ContainsKey(key))
		{
			return _default;
		}
		return UnityBuiltins.parseInt(dataTable[key].ToString());
	}

	public static float GetFloat(string key, float _default)
	{
		if (!dataTable.ContainsKey(key))
		{
			return _default;
		}
		return UnityBuiltins.parseFloat(dataTable[key].ToString());
	}

	/// <summary>
	/// The first call sets isLoad and then loads; later calls return at once. The null check
	/// rebuilds the table if it has been set to null.
	/// </summary>
	public static void InitFile()
	{
		if (isLoad)
		{
			return;
		}
		isLoad = true;
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(dataTable, null))
		{
			dataTable = new Hashtable();
		}
		Load();
	}

	/// <summary>
	/// Entries from the file overwrite entries with the same key already in the table. For a file
	/// with the four non-empty lines K1, V1, K2 and V2, the table gets Decrypt(K1) mapped to
	/// Decrypt(V1) and Decrypt(K2) mapped to Decrypt(V2).
	/// </summary>
	public static void Load()
	{
		// A missing file leaves the table as it is.
		if (!CheckFile(dataFileName))
		{
			return;
		}
		string text = LoadFile(dataFileName);
		if (text == null || text.Length <= 0)
		{
			return;
		}
		// Save ends every line with '\n', so the split also yields an empty last element.
		string[] lines = text.Split('\n');
		string key = null;
		string value = null;
		// Steps by two: the even index is the key line and the next index is its value line. A
		// pair is skipped when either line is empty.
		for (int i = 0; i < lines.Length; i += 2)
		{
			if (lines[i] != null && lines[i].Length > 0 && lines[i + 1] != null && lines[i + 1].Length > 0)
			{
				key = SecurityScript.Decrypt(lines[i].Trim());
				value = SecurityScript.Decrypt(lines[i + 1].Trim());
				if (dataTable.ContainsKey(key))
				{
					dataTable[key] = value;
				}
				else
				{
					dataTable.Add(key, value);
				}
			}
		}
	}

	/// <summary>
	/// Returns null for an empty name and an empty string when reading throws. OpenOrCreate creates
	/// a missing file as empty instead of failing.
	/// </summary>
	public static string LoadFile(string fileName)
	{
		if (fileName == null || fileName.Length <= 0)
		{
			return null;
		}
		FileStream fileStream = null;
		StreamReader streamReader = null;
		string text = string.Empty;
		string fullFilePath = GetFullFilePath(fileName);
		try
		{
			// FileShare.None prevents any other handle from opening the file while it is being
			// read.
			fileStream = new FileStream(fullFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
			streamReader = new StreamReader(fileStream);
			text = streamReader.ReadToEnd();
		}
		catch (Exception)
		{
			loadFailed = true;
		}
		finally
		{
			// Closing the StreamReader also closes the FileStream under it.
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(streamReader, null))
			{
				try
				{
					streamReader.Close();
				}
				catch (Exception)
				{
				}
			}
		}
		return text;
	}

	/// <summary>
	/// Writes nothing when the table is empty, so an existing file is never replaced with an empty
	/// one.
	/// </summary>
	public static void Save()
	{
		if (dataTable.Count <= 0)
		{
			return;
		}
		// A file that could not be read is kept as it is rather than overwritten.
		if (loadFailed)
		{
			return;
		}
		string text = string.Empty;
		// Hashtable order is not defined, so the pairs can be written in a different order on each
		// save. Load reads pairs without relying on their order.
		IDictionaryEnumerator enumerator = dataTable.GetEnumerator();
		DictionaryEntry dictionaryEntry = default(DictionaryEntry);
		string text2 = null;
		while (enumerator.MoveNext())
		{
			dictionaryEntry = (DictionaryEntry)enumerator.Current;
			text2 = SecurityScript.Encrypt(dictionaryEntry.Key.ToString());
			// Each entry adds two lines, first its encrypted key and then its encrypted value.
			text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition(text2, "\n"));
			text2 = SecurityScript.Encrypt(dictionaryEntry.Value.ToString());
			text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition(text2, "\n"));
		}
		SaveFile(dataFileName, text);
	}

	/// <summary>
	/// A null or empty name, or null or empty data, writes nothing.
	/// </summary>
	public static void SaveFile(string fileName, string data)
	{
		string text = string.Empty;
		if (fileName == null || data == null)
		{
			return;
		}
		if (fileName.Length > 0 && data.Length > 0)
		{
			text = GetFullFilePath(fileName);
			WriteFile(text, data);
		}
	}

	public static void WriteFile(string fileName, string src)
	{
		if (src.Length <= 0)
		{
			return;
		}
		FileStream fileStream = null;
		StreamWriter streamWriter = null;
		try
		{
			// FileMode.Create truncates an existing file before writing. Errors from opening or
			// writing are caught and ignored.
			fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
			streamWriter = new StreamWriter(fileStream);
			streamWriter.Write(src);
			streamWriter.Flush();
		}
		catch (Exception)
		{
		}
		finally
		{
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(streamWriter, null))
			{
				try
				{
					streamWriter.Close();
				}
				catch (Exception)
				{
				}
			}
		}
	}

	public static bool CheckFile(string fileName)
	{
		bool result = false;
		string path = string.Empty;
		path = GetFullFilePath(fileName);
		result = File.Exists(path);
		return result;
	}

	/// <summary>
	/// Joins Application.persistentDataPath and the name with "/", giving for example
	/// persistentDataPath + "/data.jen".
	/// </summary>
	public static string GetFullFilePath(string fileName)
	{
		string text = string.Empty;
		text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Application.persistentDataPath, "/");
		return Boo.Lang.Runtime.RuntimeServices.op_Addition(text, fileName);
	}

	public virtual void Main()
	{
	}
}
