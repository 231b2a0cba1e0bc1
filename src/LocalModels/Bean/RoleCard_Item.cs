/*
 * Holds one row of the RoleCard_Item table. readImpl reads four ints and then seven strings, which
 * are the icon, the description and five Spine names. createBean returns a new empty instance, and
 * GetFilename returns data_file.
 */
using LocalModels.Bean;using System.IO;using System.Collections.Generic;using System;

namespace LocalModels.Bean
{
public class RoleCard_Item : LocalBean
{
	public RoleCard_Item(){}
	public static readonly string data_file = "RoleCard_Item";
	public int ID {get; set;}
	public int Quality {get; set;}
	public int CellId {get; set;}
	public int Actor {get; set;}
	public string Icon {get; set;}
	public string Des {get; set;}
	public string SpineSkin {get; set;}
	public string SpineIdle {get; set;}
	public string SpineWalkForward {get; set;}
	public string SpineWalkReverse {get; set;}
	public string SpineWork {get; set;}
	/// <summary>
	/// The order must stay as declared, because every value goes to whichever property is assigned
	/// at that position.
	/// </summary>
	protected override bool readImpl(){
		ID = readInt();
		Quality = readInt();
		CellId = readInt();
		Actor = readInt();
		Icon = readLocalString();
		Des = readLocalString();
		SpineSkin = readLocalString();
		SpineIdle = readLocalString();
		SpineWalkForward = readLocalString();
		SpineWalkReverse = readLocalString();
		SpineWork = readLocalString();
		return true;
	}
	
    public override LocalBean createBean() {
        return new RoleCard_Item();
    }

    public override string GetFilename() {
        return data_file;
    }

}

}
