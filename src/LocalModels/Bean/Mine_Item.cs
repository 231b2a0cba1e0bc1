/*
 * Holds one row of the Mine_Item table. readImpl fills the properties in declaration order and
 * always returns true. createBean returns a new empty instance, and GetFilename returns data_file.
 */
using LocalModels.Bean;using System.IO;using System.Collections.Generic;using System;

namespace LocalModels.Bean
{
public class Mine_Item : LocalBean
{
	public Mine_Item(){}
	public static readonly string data_file = "Mine_Item";
	public int ID {get; set;}
	public string Name {get; set;}
	public int UnlockCurrency {get; set;}
	public string UnlockValue {get; set;}
	public int UseCurrency {get; set;}
	public string NormalMineLevelUpSpend {get; set;}
	public string NormalWarehouseWorkerLevelUpSpend {get; set;}
	public string NormalElevatorWorkerUpSpend {get; set;}
	public string Icon {get; set;}
	public int MineLayer {get; set;}
	/// <summary>
	/// UnlockValue and the three level-up spend values are read as strings, while both currency
	/// fields are ints. MineLayer, an int, is read last.
	/// </summary>
	protected override bool readImpl(){
		ID = readInt();
		Name = readLocalString();
		UnlockCurrency = readInt();
		UnlockValue = readLocalString();
		UseCurrency = readInt();
		NormalMineLevelUpSpend = readLocalString();
		NormalWarehouseWorkerLevelUpSpend = readLocalString();
		NormalElevatorWorkerUpSpend = readLocalString();
		Icon = readLocalString();
		MineLayer = readInt();
		return true;
	}
	
    public override LocalBean createBean() {
        return new Mine_Item();
    }

    public override string GetFilename() {
        return data_file;
    }

}

}
