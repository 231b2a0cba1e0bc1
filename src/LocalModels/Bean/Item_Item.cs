/*
 * Holds one row of the Item_Item table, which is an ID, a Name and an Icon read in that order.
 * createBean and GetFilename pair the type with data_file.
 */
using LocalModels.Bean;using System.IO;using System.Collections.Generic;using System;

namespace LocalModels.Bean
{
public class Item_Item : LocalBean
{
	public Item_Item(){}
	public static readonly string data_file = "Item_Item";
	public int ID {get; set;}
	public string Name {get; set;}
	public string Icon {get; set;}
	protected override bool readImpl(){
		ID = readInt();
		Name = readLocalString();
		Icon = readLocalString();
		return true;
	}
	
    public override LocalBean createBean() {
        return new Item_Item();
    }

    public override string GetFilename() {
        return data_file;
    }

}

}
