using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Writes and reads a list of BuildingPersist to a file under Application.persistentDataPath: a
/// count, then scaleX, scaleY and scaleZ of each building.
/// </summary>
public class FileSerializableManager
{
	string fileWithPath;

	public FileSerializableManager(string fileName)
	{
		fileWithPath = Application.persistentDataPath + "/" + fileName;
	}

	/// <summary>
	/// A missing file gives an empty list.
	/// </summary>
	public ArrayList loadFile()
	{
		ArrayList list = new ArrayList();
		if (!File.Exists(fileWithPath))
			return list;

		using (BinaryReader reader = new BinaryReader(File.OpenRead(fileWithPath)))
		{
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				BuildingPersist b = new BuildingPersist();
				b.scaleX = reader.ReadSingle();
				b.scaleY = reader.ReadSingle();
				b.scaleZ = reader.ReadSingle();
				list.Add(b);
			}
		}
		return list;
	}

	public void saveFile(ArrayList list)
	{
		using (BinaryWriter writer = new BinaryWriter(File.Create(fileWithPath)))
		{
			writer.Write(list.Count);
			foreach (BuildingPersist b in list)
			{
				writer.Write(b.scaleX);
				writer.Write(b.scaleY);
				writer.Write(b.scaleZ);
			}
		}
	}
}
