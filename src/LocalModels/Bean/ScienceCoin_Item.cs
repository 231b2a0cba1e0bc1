/*
 * Holds one row of the ScienceCoin_Item table. readImpl fills the properties in declaration order,
 * createBean returns a new empty instance, and GetFilename returns data_file.
 */
using LocalModels.Bean;using System.IO;using System.Collections.Generic;using System;

namespace LocalModels.Bean
{
public class ScienceCoin_Item : LocalBean
{
	public ScienceCoin_Item(){}
	public static readonly string data_file = "ScienceCoin_Item";
	public int ID {get; set;}
	public string Icon {get; set;}
	public int Level {get; set;}
	public int Spend {get; set;}
	public int ActionType {get; set;}
	public float ActionValue {get; set;}
	public float ShowValue {get; set;}
	public string ActionRound {get; set;}
	public string ActionActor {get; set;}
	public string Des {get; set;}
	public int PrepositionID {get; set;}
	/// <summary>
	/// ActionValue and ShowValue are separate floats. ActionRound and ActionActor are read as
	/// strings, and PrepositionID, an int, comes last. No value is validated.
	/// </summary>
	protected override bool readImpl(){
		ID = readInt();
		Icon = readLocalString();
		Level = readInt();
		Spend = readInt();
		ActionType = readInt();
		ActionValue = readFloat();
		ShowValue = readFloat();
		ActionRound = readLocalString();
		ActionActor = readLocalString();
		Des = readLocalString();
		PrepositionID = readInt();
		return true;
	}
	
    public override LocalBean createBean() {
        return new ScienceCoin_Item();
    }

    public override string GetFilename() {
        return data_file;
    }

}

}
