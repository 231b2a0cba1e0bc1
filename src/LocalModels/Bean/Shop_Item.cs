/*
 * Holds one row of the Shop_Item table, read in declaration order. DiamondPrice is an int, while
 * GoldPrice is read as a string. createBean returns a new empty instance, and GetFilename returns
 * data_file.
 */
using LocalModels.Bean;using System.IO;using System.Collections.Generic;using System;

namespace LocalModels.Bean
{
public class Shop_Item : LocalBean
{
	public Shop_Item(){}
	public static readonly string data_file = "Shop_Item";
	public int ID {get; set;}
	public int ItemID {get; set;}
	public int Num {get; set;}
	public int DiamondPrice {get; set;}
	public string GoldPrice {get; set;}
	public int ShopType {get; set;}
	protected override bool readImpl(){
		ID = readInt();
		ItemID = readInt();
		Num = readInt();
		DiamondPrice = readInt();
		GoldPrice = readLocalString();
		ShopType = readInt();
		return true;
	}
	
    public override LocalBean createBean() {
        return new Shop_Item();
    }

    public override string GetFilename() {
        return data_file;
    }

}

}
