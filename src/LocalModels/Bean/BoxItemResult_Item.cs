/*
 * Holds one row of the BoxItemResult_Item table, which is an ID, a BoxType and a BoxInfo string.
 * readImpl reads them in that order, createBean returns a new empty instance, and GetFilename
 * returns data_file.
 */
using LocalModels.Bean;using System.IO;using System.Collections.Generic;using System;

namespace LocalModels.Bean
{
public class BoxItemResult_Item : LocalBean
{
	public BoxItemResult_Item(){}
	public static readonly string data_file = "BoxItemResult_Item";
	public int ID {get; set;}
	public int BoxType {get; set;}
	public string BoxInfo {get; set;}
	protected override bool readImpl(){
		ID = readInt();
		BoxType = readInt();
		BoxInfo = readLocalString();
		return true;
	}
	
    public override LocalBean createBean() {
        return new BoxItemResult_Item();
    }

    public override string GetFilename() {
        return data_file;
    }

}

}
