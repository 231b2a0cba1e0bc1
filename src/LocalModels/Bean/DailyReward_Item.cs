/*
 * Holds one row of the DailyReward_Item table. The row has no ID column, and Day is read first.
 * readImpl fills the properties in declaration order, createBean returns a new empty instance, and
 * GetFilename returns data_file.
 */
using LocalModels.Bean;using System.IO;using System.Collections.Generic;using System;

namespace LocalModels.Bean
{
public class DailyReward_Item : LocalBean
{
	public DailyReward_Item(){}
	public static readonly string data_file = "DailyReward_Item";
	public int Day {get; set;}
	public int RewardItemID {get; set;}
	public int Num {get; set;}
	public int RewardType {get; set;}
	public string BottomImage {get; set;}
	public string Icon {get; set;}
	/// <summary>
	/// Four ints are read first, then the two image strings, and the result is always true.
	/// </summary>
	protected override bool readImpl(){
		Day = readInt();
		RewardItemID = readInt();
		Num = readInt();
		RewardType = readInt();
		BottomImage = readLocalString();
		Icon = readLocalString();
		return true;
	}
	
    public override LocalBean createBean() {
        return new DailyReward_Item();
    }

    public override string GetFilename() {
        return data_file;
    }

}

}
