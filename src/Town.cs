/*
 * Row type for SQLite4Unity3d that pairs an Id primary key with a sprite id.
 */
using UnityEngine;
using SQLite4Unity3d;

public class Town  {

	[PrimaryKey]
	public int Id { get; set; }
	public int Sprite2dID { get; set; }
}
