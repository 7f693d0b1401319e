namespace Welnenix.Platform.Types.LegacyLaunch
{
	/// <summary>
	/// The host's lookup dialogs.
	/// </summary>
	public enum LookupType
	{
		/// <summary>
		/// Numbered from 0 in declaration order, so inserting a member renumbers those after it.
		/// </summary>
		Patient,
		Insurance,
		InsuranceCat,
		Facility,
		Location,
		Provider,
		DiagnosisCode,
		TransactionCode,
		CollectionStatus,
	}
}
