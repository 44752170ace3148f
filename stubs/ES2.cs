// Stand-in for Easy Save 2: Exists tells whether a save file is there under Application.persistentDataPath.
using System.IO;
using UnityEngine;

public class ES2Settings
{
}

public class ES2
{
	public static bool Exists(string path, ES2Settings settings)
	{
		return File.Exists(Path.Combine(Application.persistentDataPath, path));
	}
}
