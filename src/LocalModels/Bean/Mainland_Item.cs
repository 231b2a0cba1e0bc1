/*
 * Holds one row of the Mainland_Item table, read in declaration order. MineID and UnlockValue are
 * read as strings, while UnlockCurrency is an int. createBean returns a new empty instance, and
 * GetFilename returns data_file.
 */
using LocalModels.Bean;using System.IO;using System.Collections.Generic;using System;

namespace LocalModels.Bean
{
public class Mainland_Item : LocalBean
{
	public Mainland_Item(){}
	public static readonly string data_file = "Mainland_Item";
	public int ID {get; set;}
	public string Name {get; set;}
	public string MineID {get; set;}
	public int UnlockCurrency {get; set;}
	public string UnlockValue {get; set;}
	protected override bool readImpl(){
		ID = readInt();
		Name = readLocalString();
		MineID = readLocalString();
		UnlockCurrency = readInt();
		UnlockValue = readLocalString();
		return true;
	}
	
    public override LocalBean createBean() {
        return new Mainland_Item();
    }

    public override string GetFilename() {
        return data_file;
    }

}

}
