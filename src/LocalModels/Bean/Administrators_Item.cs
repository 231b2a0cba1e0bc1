/*
 * Holds one row of the Administrators_Item table. readImpl fills the properties in declaration
 * order through readInt, readFloat and readLocalString and always returns true. createBean returns
 * a new empty instance of this type, and GetFilename returns data_file.
 */
using LocalModels.Bean;using System.IO;using System.Collections.Generic;using System;

namespace LocalModels.Bean
{
public class Administrators_Item : LocalBean
{
	public Administrators_Item(){}
	public static readonly string data_file = "Administrators_Item";
	public int ID {get; set;}
	public string Name {get; set;}
	public string Icon {get; set;}
	public int SkillType {get; set;}
	public int AdminLevel {get; set;}
	public int SkillTime {get; set;}
	public int SkillCD {get; set;}
	public string SkillDes {get; set;}
	public float SkillValue {get; set;}
	public int ActorType {get; set;}
	public string SpineSkin {get; set;}
	/// <summary>
	/// Values are assigned strictly in this call order and carry no field names, so adding,
	/// removing or reordering a read changes what every later property receives.
	/// </summary>
	protected override bool readImpl(){
		ID = readInt();
		Name = readLocalString();
		Icon = readLocalString();
		SkillType = readInt();
		AdminLevel = readInt();
		SkillTime = readInt();
		SkillCD = readInt();
		SkillDes = readLocalString();
		SkillValue = readFloat();
		ActorType = readInt();
		SpineSkin = readLocalString();
		return true;
	}
	
    public override LocalBean createBean() {
        return new Administrators_Item();
    }

    public override string GetFilename() {
        return data_file;
    }

}

}
