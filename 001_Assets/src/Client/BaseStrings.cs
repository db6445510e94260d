/*
 * Returns a system message by reading the BaseS field whose name ends in the id's byte value, such
 * as ..._3 for id 3. Returns an empty string when no such field exists.
 */
using System;
using System.Reflection;

public static class BaseStrings {
	private static readonly BaseS base_obj;
	private static readonly Type base_type = typeof( BaseS );
	
	public static string getPresavedSystemMessageById( SysMessageId id ) {
		FieldInfo fi_property = base_type.GetField( String.Format("PRESAVED_SYSTENM_MESSAGE_{0}", (byte)id ));
		return fi_property == null ? String.Empty : fi_property.GetValue( base_obj ).ToString();
	}
}
