/*
 * Holds one row of the BoxItem_Item table. readImpl reads the properties in declaration order,
 * createBean returns a new empty instance, and GetFilename returns data_file.
 */
using LocalModels.Bean;using System.IO;using System.Collections.Generic;using System;

namespace LocalModels.Bean
{
public class BoxItem_Item : LocalBean
{
	public BoxItem_Item(){}
	public static readonly string data_file = "BoxItem_Item";
	public int ID {get; set;}
	public int BoxType {get; set;}
	public string Name {get; set;}
	public string BoxDes {get; set;}
	public string BoxInfo {get; set;}
	public string Icon {get; set;}
	public int CardCount {get; set;}
	public int CellCount {get; set;}
	/// <summary>
	/// Two ints come first, then four strings, then two more ints. No value is checked, and the
	/// method always returns true.
	/// </summary>
	protected override bool readImpl(){
		ID = readInt();
		BoxType = readInt();
		Name = readLocalString();
		BoxDes = readLocalString();
		BoxInfo = readLocalString();
		Icon = readLocalString();
		CardCount = readInt();
		CellCount = readInt();
		return true;
	}
	
    public override LocalBean createBean() {
        return new BoxItem_Item();
    }

    public override string GetFilename() {
        return data_file;
    }

}

}
