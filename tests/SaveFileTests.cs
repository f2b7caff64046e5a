// The save file data.jen: FileManager's pairs of lines, each line SecurityScript's base64 of AES.
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveFileTests
{
	[Fact]
	public void SavedPairsAreEncryptedAndComeBackOnLoad()
	{
		string dir = TestHost.NewDataFolder();
		EngineHost.Reset();
		TestHost.ResetStatics();
		EngineHost.SetDataFolder(dir);
		FileManager.AddStr("OptionMusic", "1");
		FileManager.AddInt("OptionSensitivity", 7);
		FileManager.Save();

		// Two pairs should give four lines, a key line and then a value line for each, and no line
		// may show a key in plain text.
		string[] lines = File.ReadAllText(Path.Combine(dir, "data.jen")).TrimEnd('\n').Split('\n');
		Assert.Equal(4, lines.Length);
		Assert.DoesNotContain(lines, l => l.Contains("Option"));
		// The key is searched in both key lines because the test does not fix the order in which
		// the pairs are written.
		Assert.Contains("OptionSensitivity", new[] { SecurityScript.Decrypt(lines[0]), SecurityScript.Decrypt(lines[2]) });

		// Clearing the table and the load flag makes InitFile read data.jen again instead of
		// keeping the values still in memory.
		FileManager.dataTable = new Hashtable();
		FileManager.isLoad = false;
		FileManager.InitFile();
		Assert.Equal(7, FileManager.GetInt("OptionSensitivity", 0));
		Assert.Equal("1", FileManager.GetStr("OptionMusic", null));
	}
}
