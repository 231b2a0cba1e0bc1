/*
 * Holds one row of the RoleCardLevel_Item table. readImpl reads four ints, a float, an int and a
 * float, all in declaration order. createBean returns a new empty instance, and GetFilename
 * returns data_file.
 */
using LocalModels.Bean;using System.IO;using System.Collections.Generic;using System;

namespace LocalModels.Bean
{
public class RoleCardLevel_Item : LocalBean
{
	public RoleCardLevel_Item(){}
	public static readonly string data_file = "RoleCardLevel_Item";
	public int ID {get; set;}
	public int Level {get; set;}
	public int Count {get; set;}
	public int SkillType {get; set;}
	public float AdditionValue {get; set;}
	public int AdditionalRound {get; set;}
	public float AdditionalAdditionalValue {get; set;}
	/// <summary>
	/// ID and Level are separate columns, both read as ints. The method always returns true.
	/// </summary>
	protected override bool readImpl(){
		ID = readInt();
		Level = readInt();
		Count = readInt();
		SkillType = readInt();
		AdditionValue = readFloat();
		AdditionalRound = readInt();
		AdditionalAdditionalValue = readFloat();
		return true;
	}
	
    public override LocalBean createBean() {
        return new RoleCardLevel_Item();
    }

    public override string GetFilename() {
        return data_file;
    }

}

}
