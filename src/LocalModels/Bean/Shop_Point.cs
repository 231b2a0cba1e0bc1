/*
 * Holds one row of the Shop_Point table, read in declaration order. AndroidIDs and IosIDs are
 * plain strings, Price is a float, and PriceName is a separate string. createBean and GetFilename
 * pair the type with data_file.
 */
using LocalModels.Bean;using System.IO;using System.Collections.Generic;using System;

namespace LocalModels.Bean
{
public class Shop_Point : LocalBean
{
	public Shop_Point(){}
	public static readonly string data_file = "Shop_Point";
	public int ID {get; set;}
	public string describe {get; set;}
	public string AndroidIDs {get; set;}
	public string IosIDs {get; set;}
	public float Price {get; set;}
	public string PriceName {get; set;}
	protected override bool readImpl(){
		ID = readInt();
		describe = readLocalString();
		AndroidIDs = readLocalString();
		IosIDs = readLocalString();
		Price = readFloat();
		PriceName = readLocalString();
		return true;
	}
	
    public override LocalBean createBean() {
        return new Shop_Point();
    }

    public override string GetFilename() {
        return data_file;
    }

}

}
