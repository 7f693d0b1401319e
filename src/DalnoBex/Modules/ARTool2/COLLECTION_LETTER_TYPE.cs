namespace DalnoBex.Modules.ARTool2
{
	/// <summary>
	/// [Collection Letter].[Letter Type]
	/// </summary>
	public enum COLLECTION_LETTER_TYPE { LT_CollectLtr = 1, LT_SendStmt = 2 }
}
