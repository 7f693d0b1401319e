namespace DalnoBex.DalnoBexModel
{
    /// <summary>
    /// Holds only the nested TransCodeType enum.
    /// </summary>
    class TransactionCode
    {
        /// <summary>
        /// [Transaction Code].[Type] of the codes that move patient credit: both count wholly
        /// towards the patient portion in Billing.SplitBilling.
        /// </summary>
        internal enum TransCodeType
        {
            Charge = TranCode.TRAN_ADJUSTMENT_CHARGE,
            TotalAdjustment = TranCode.TRAN_ADJUSTMENT_CREDIT,
        }
    }
}
