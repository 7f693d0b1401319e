/*
 * Names the five kinds a field can take: text, numeric value, numeric sum, date or hidden.
 */
namespace DalnoBex.Modules.ARTool2
{
	/// <summary>
	/// Members take the implicit values 0 to 4 in declared order, so an unset FieldType is Text.
	/// </summary>
	public enum FieldType { Text, NumVal, NumSum, Date, Hidden }
}
