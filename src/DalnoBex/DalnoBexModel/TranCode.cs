/*
 * Numeric transaction types matching the Type column of the Transaction Code table, which
 * SplitBilling switches on to route each detail line.
 */
namespace DalnoBex.DalnoBexModel
{
    class TranCode
    {
        internal const int TRAN_INSURANCE = 0;
        internal const int TRAN_UNCLASSIFIED = 1;
        internal const int TRAN_PRIMARY_PAYMENT = 2;
        internal const int TRAN_PATIENT_PAYMENT = 3;
        internal const int TRAN_ADJUSTMENT_CHARGE = 4;
        internal const int TRAN_ADJUSTMENT_CREDIT = 5;
        internal const int TRAN_SECONDARY_PAYMENT = 6;
        /// <summary>
        /// Deductible payment and note appear in no SplitBilling case, so those lines only add to
        /// the charged or credit totals.
        /// </summary>
        internal const int TRAN_DEDUCTIBLE_PAYMENT = 7;
        internal const int TRAN_INSURANCE_ADJUSTMENT = 8;
        internal const int TRAN_TERTIARY_PAYMENT = 9;
        internal const int TRAN_PRIMARY_PARTIAL_PAYMENT = 10;
        internal const int TRAN_SECONDARY_PARTIAL_PAYMENT = 11;
        internal const int TRAN_TERTIARY_PARTIAL_PAYMENT = 12;
        internal const int TRAN_INSURANCE_CHARGE_BACK = 13;
        internal const int TRAN_INVENTORY = 14;
        internal const int TRAN_REFUND = 15;
        internal const int TRAN_SALES_TAX = 16;
        internal const int TRAN_SALES_TAX_PAYMENT = 17;
        internal const int TRAN_NOTE = 18;
    }
}
