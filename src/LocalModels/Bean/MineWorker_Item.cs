/*
 * Holds one row of the MineWorker_Item table. It has the same layout as ElevatorWorker_Item except
 * that an int WorkerCount is read between WorkerAbility and MoveSpeed. createBean returns a new
 * empty instance, and GetFilename returns data_file.
 */
using LocalModels.Bean;using System.IO;using System.Collections.Generic;using System;

namespace LocalModels.Bean
{
public class MineWorker_Item : LocalBean
{
	public MineWorker_Item(){}
	public static readonly string data_file = "MineWorker_Item";
	public int Level {get; set;}
	public float WorkerAbility {get; set;}
	public int WorkerCount {get; set;}
	public float MoveSpeed {get; set;}
	public int Diamond {get; set;}
	public float LevelUpSpend {get; set;}
	protected override bool readImpl(){
		Level = readInt();
		WorkerAbility = readFloat();
		WorkerCount = readInt();
		MoveSpeed = readFloat();
		Diamond = readInt();
		LevelUpSpend = readFloat();
		return true;
	}
	
    public override LocalBean createBean() {
        return new MineWorker_Item();
    }

    public override string GetFilename() {
        return data_file;
    }

}

}
