/*
 * Holds one row of the ElevatorWorker_Item table. readImpl reads them in this order: Level, two
 * floats, an int Diamond and a float LevelUpSpend. createBean returns a new empty instance, and
 * GetFilename returns data_file.
 */
using LocalModels.Bean;using System.IO;using System.Collections.Generic;using System;

namespace LocalModels.Bean
{
public class ElevatorWorker_Item : LocalBean
{
	public ElevatorWorker_Item(){}
	public static readonly string data_file = "ElevatorWorker_Item";
	public int Level {get; set;}
	public float WorkerAbility {get; set;}
	public float MoveSpeed {get; set;}
	public int Diamond {get; set;}
	public float LevelUpSpend {get; set;}
	protected override bool readImpl(){
		Level = readInt();
		WorkerAbility = readFloat();
		MoveSpeed = readFloat();
		Diamond = readInt();
		LevelUpSpend = readFloat();
		return true;
	}
	
    public override LocalBean createBean() {
        return new ElevatorWorker_Item();
    }

    public override string GetFilename() {
        return data_file;
    }

}

}
