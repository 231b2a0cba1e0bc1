/*
 * Holds one row of the StrengthenItem_Item table: an ID, two strings, and then two ints, Multiple
 * and Time. readImpl reads them in that order, createBean returns a new empty instance, and
 * GetFilename returns data_file.
 */
using LocalModels.Bean;using System.IO;using System.Collections.Generic;using System;

namespace LocalModels.Bean
{
public class StrengthenItem_Item : LocalBean
{
	public StrengthenItem_Item(){}
	public static readonly string data_file = "StrengthenItem_Item";
	public int ID {get; set;}
	public string Name {get; set;}
	public string Icon {get; set;}
	public int Multiple {get; set;}
	public int Time {get; set;}
	protected override bool readImpl(){
		ID = readInt();
		Name = readLocalString();
		Icon = readLocalString();
		Multiple = readInt();
		Time = readInt();
		return true;
	}
	
    public override LocalBean createBean() {
        return new StrengthenItem_Item();
    }

    public override string GetFilename() {
        return data_file;
    }

}

}
