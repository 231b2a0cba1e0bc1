/*
 * Holds one row of the ResetGame_Item table. The row has no ID column, and it starts with
 * ResetCount. Here MineID is read as an int, and ResetSpend is a string. createBean and
 * GetFilename pair the type with data_file.
 */
using LocalModels.Bean;using System.IO;using System.Collections.Generic;using System;

namespace LocalModels.Bean
{
public class ResetGame_Item : LocalBean
{
	public ResetGame_Item(){}
	public static readonly string data_file = "ResetGame_Item";
	public int ResetCount {get; set;}
	public string ResetSpend {get; set;}
	public int ResetMultiple {get; set;}
	public int MineID {get; set;}
	public int RewardDiamond {get; set;}
	protected override bool readImpl(){
		ResetCount = readInt();
		ResetSpend = readLocalString();
		ResetMultiple = readInt();
		MineID = readInt();
		RewardDiamond = readInt();
		return true;
	}
	
    public override LocalBean createBean() {
        return new ResetGame_Item();
    }

    public override string GetFilename() {
        return data_file;
    }

}

}
