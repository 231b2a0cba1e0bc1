/*
 * Holds one row of the MineLayerInfo_Item table. readImpl fills the properties in declaration
 * order and always returns true. createBean returns a new empty instance, and GetFilename returns
 * data_file.
 */
using LocalModels.Bean;using System.IO;using System.Collections.Generic;using System;

namespace LocalModels.Bean
{
public class MineLayerInfo_Item : LocalBean
{
	public MineLayerInfo_Item(){}
	public static readonly string data_file = "MineLayerInfo_Item";
	public int Layer {get; set;}
	public float LevelUp {get; set;}
	public float WorkerAbility {get; set;}
	public string UnlockSpend {get; set;}
	public int UnlockDiamond {get; set;}
	public int IsObstacle {get; set;}
	public int RemoveObstaclesTime {get; set;}
	public string RemoveObstaclesSpend {get; set;}
	/// <summary>
	/// IsObstacle is read as an int, not a bool. UnlockSpend and RemoveObstaclesSpend are read as
	/// strings, while UnlockDiamond and RemoveObstaclesTime are ints.
	/// </summary>
	protected override bool readImpl(){
		Layer = readInt();
		LevelUp = readFloat();
		WorkerAbility = readFloat();
		UnlockSpend = readLocalString();
		UnlockDiamond = readInt();
		IsObstacle = readInt();
		RemoveObstaclesTime = readInt();
		RemoveObstaclesSpend = readLocalString();
		return true;
	}
	
    public override LocalBean createBean() {
        return new MineLayerInfo_Item();
    }

    public override string GetFilename() {
        return data_file;
    }

}

}
