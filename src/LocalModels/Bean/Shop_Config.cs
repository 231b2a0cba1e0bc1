/*
 * Holds one row of the Shop_Config table. readImpl fills the properties in declaration order and
 * always returns true. createBean returns a new empty instance, and GetFilename returns data_file.
 */
using LocalModels.Bean;using System.IO;using System.Collections.Generic;using System;

namespace LocalModels.Bean
{
public class Shop_Config : LocalBean
{
	public Shop_Config(){}
	public static readonly string data_file = "Shop_Config";
	public int ID {get; set;}
	public string Des {get; set;}
	public int ShopType {get; set;}
	public int pointID {get; set;}
	public string Reward {get; set;}
	public string Icon {get; set;}
	public string Name {get; set;}
	public string TitleImage {get; set;}
	public int IsConsume {get; set;}
	public string TopImage {get; set;}
	/// <summary>
	/// The lowercase pointID is an int read right after ShopType. IsConsume is stored as an int,
	/// and Reward is kept as an unparsed string.
	/// </summary>
	protected override bool readImpl(){
		ID = readInt();
		Des = readLocalString();
		ShopType = readInt();
		pointID = readInt();
		Reward = readLocalString();
		Icon = readLocalString();
		Name = readLocalString();
		TitleImage = readLocalString();
		IsConsume = readInt();
		TopImage = readLocalString();
		return true;
	}
	
    public override LocalBean createBean() {
        return new Shop_Config();
    }

    public override string GetFilename() {
        return data_file;
    }

}

}
