/*
 * Wraps one SQLite connection to a database file in the persistent data folder. If the file is
 * absent, it is first copied there from the app package. The Town table can be dropped and
 * recreated, read in full, or given one new row.
 */
using SQLite4Unity3d;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DataService
{
	private SQLiteConnection _connection;

	public DataService(string DatabaseName){

		var dbPath = string.Format(@"{0}/{1}", Application.persistentDataPath, DatabaseName);

		if (!File.Exists (dbPath)) {
			//log
			Debug.Log ("Database not in Persistent path");
			var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + DatabaseName);  // this is the path to your StreamingAssets in android
			// Busy-waits on the request, so the constructor blocks until the packaged file has
			// been read.
			while (!loadDb.isDone) { }
			// then save to Application.persistentDataPath
			File.WriteAllBytes(dbPath, loadDb.bytes);
			Debug.Log ("Database written");
		}
		var dbUri = dbPath;
		// The Create flag makes an empty database if no file exists at the path.
		_connection = new SQLiteConnection(dbUri, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create);

		Debug.Log("Final PATH: " +dbUri);
	}

	public void CreateDB(){
		// Dropping before creating empties the table, so every stored Town is lost.
		_connection.DropTable<Town>();
		_connection.CreateTable<Town>();
	}

	public IEnumerable<Town> GetTown(){
		return _connection.Table<Town>();
	}

	public Town CreateTown(int id, int spriteID){
		var newTown = new Town {
			Id = id,
			Sprite2dID = spriteID
		};
		_connection.Insert(newTown);

		return newTown;
	}

}
