/*
 * Splits the amounts on one bill between patient and insurance, and reads the bill's sales-tax
 * totals. SplitBilling loads the bill header with its payer codes, assignment flags and whether
 * each payer has a history entry. It then walks every detail line once, adding to several running
 * totals chosen by the transaction type. IsInsuranceResponsible decides before the loop which side
 * of the split each line feeds. HasInsurancePaid, evaluated after the loop from the payment flags
 * gathered there, chooses between the paid and unpaid result shapes. GetSalesTaxInfo stands apart
 * and runs its own two queries.
 */
using System;
using System.Linq;
using Welnenix.DataAccessLayer;

namespace DalnoBex.DalnoBexModel
{
    class Billing
    {
        /// <summary>
        /// Result of SplitBilling. dBalance always equals the bill's net total, while dPatient,
        /// dInsurance and dNotCovered depend on which of the three branches at the end of
        /// SplitBilling is taken.
        /// </summary>
        internal class SplitBillingStruct
        {
            internal decimal dPatient;
            internal decimal dInsurance;
            internal decimal dBalance;
            internal decimal dCoPay;
            internal decimal dNotCovered;
            internal decimal dRefund;
        }

        /// <summary>
        /// True when at least one payer is both billed and accepts assignment with a flag of
        /// exactly 1. Any other accept value, including the 0 default used when the Insurance row
        /// is missing, counts as not accepting.
        /// </summary>
        static bool IsInsuranceResponsible(bool bPrimaryBilled, int nAcceptPrimary, bool bSecondaryBilled, int nAcceptSecondary, bool bTertiaryBilled, int nAcceptTertiary)
        {
            return ((bPrimaryBilled && nAcceptPrimary == 1) || (bSecondaryBilled && nAcceptSecondary == 1) || (bTertiaryBilled && nAcceptTertiary == 1));
        }

        internal static SplitBillingStruct SplitBilling(DbCon con, int billingNo)
        {
            // Two statements are needed because the header row is read again after the detail
            // loop, for the assignment flags passed to HasInsurancePaid.
            using (DbStmt stmt = con.NewStmt(), stmtTran = con.NewStmt())
            {
                stmt.AddPar("billingNo", billingNo);
                // The left joins keep the header even when a payer code has no Insurance row. The
                // three exists checks report whether history of type 1, 2 or 3 is recorded for
                // this bill.
                stmt.Open(@"select bh.[Copay], bh.[Bill Primary], bh.[Bill Secondary], bh.[Bill Tertiary],
                bh.[Primary Code], bh.[Secondary Code], bh.[Tertiary Code],
                i0.[Accept Assignment] priAcceptAssign, i1.[Accept Assignment] secAcceptAssign, i2.[Accept Assignment] terAcceptAssign,
                case when exists(select * from [History Header] hh where hh.[Billing] = bh.[Billing] and hh.[Type] = 1) then 1 else 0 end priBilled,
                case when exists(select * from [History Header] hh where hh.[Billing] = bh.[Billing] and hh.[Type] = 2) then 1 else 0 end secBilled,
                case when exists(select * from [History Header] hh where hh.[Billing] = bh.[Billing] and hh.[Type] = 3) then 1 else 0 end terBilled
                from [Billing Header] bh
                left join [Insurance] i0 on i0.[Code] = bh.[Primary Code]
                left join [Insurance] i1 on i1.[Code] = bh.[Secondary Code]
                left join [Insurance] i2 on i2.[Code] = bh.[Tertiary Code]
                where bh.[Billing] = @billingNo");

                stmtTran.AddPar("billingNo", billingNo);
                stmtTran.Open(@"select bd.[Extended], bd.[Charge Patient Only], bd.[Patient Portion], bd.[Units], bd.[Charge], tc.[Type] 
                from [Billing Detail] bd inner join [Transaction Code] tc on tc.[Code] = bd.[Transaction Code]
                where bd.[Billing] = @billingNo");

                // charged sums the non-negative Extended amounts and creditAmt the negative ones,
                // so their sum is the net total. balanceAmt and paidAmt only feed dNotCovered.
                decimal patientAmt = 0, insuranceAmt = 0, balanceAmt = 0, charged = 0, paidAmt = 0, creditAmt = 0, coPayAmt = 0, refundAmt = 0;
                bool hasPrimaryPay = false, hasSecondaryPay = false, hasTertiaryPay = false;

                SplitBillingStruct sbStruct = new SplitBillingStruct();

                bool bIsPriIns = stmt.I("Bill Primary", 0) != 0;
                bool bIsSecIns = stmt.I("Bill Secondary", 0) != 0;
                bool bIsTerIns = stmt.I("Bill Tertiary", 0) != 0;
                // A payer counts as billed only if its code is non-blank and either the header
                // asks to bill it or the history already holds an entry for it; a blank code wins
                // even when the bill flag is set.
                bool bIsPriBilled = (stmt.S("Primary Code", "").Trim() != "") && ((bIsPriIns) || (stmt.I("priBilled", 0) != 0));
                bool bIsSecBilled = (stmt.S("Secondary Code", "").Trim() != "") && ((bIsSecIns) || (stmt.I("secBilled", 0) != 0));
                bool bIsTerBilled = (stmt.S("Tertiary Code", "").Trim() != "") && ((bIsTerIns) || (stmt.I("terBilled", 0) != 0));
                bool bInsuranceIsResponsible = IsInsuranceResponsible(bIsPriBilled, stmt.I("priAcceptAssign", 0), bIsSecBilled, stmt.I("secAcceptAssign", 0),
                bIsTerBilled, stmt.I("terAcceptAssign", 0));
                decimal dBillCopay = stmt.D("Copay", 0);

                while (stmtTran.Read())
                {
                    var type = stmtTran.I("Type");
                    // When no billed payer accepts assignment, every line goes wholly to the
                    // patient; otherwise the transaction type decides the side.
                    if (bInsuranceIsResponsible)
                    {
                        switch (type)
                        {
                            case TranCode.TRAN_PRIMARY_PAYMENT:
                            case TranCode.TRAN_SECONDARY_PAYMENT:
                            case TranCode.TRAN_TERTIARY_PAYMENT:
                            case TranCode.TRAN_INSURANCE_ADJUSTMENT:
                            case TranCode.TRAN_PRIMARY_PARTIAL_PAYMENT:
                            case TranCode.TRAN_SECONDARY_PARTIAL_PAYMENT:
                            case TranCode.TRAN_TERTIARY_PARTIAL_PAYMENT:
                            case TranCode.TRAN_INSURANCE_CHARGE_BACK:
                                insuranceAmt += stmtTran.D("Extended");
                                break;
                            case TranCode.TRAN_INSURANCE:
                            case TranCode.TRAN_UNCLASSIFIED:
                            case TranCode.TRAN_INVENTORY:
                                // Lines marked charge-patient-only are skipped here, so they add
                                // to neither side of the split; they are counted in balanceAmt
                                // further down.
                                if (stmtTran.I("Charge Patient Only", 0) == 0)
                                {
                                    // The patient share is portion times units. For example, a
                                    // portion of 12.50 on 2 units with an Extended of 80 gives 25
                                    // to the patient and 55 to insurance.
                                    decimal compound = Math.Round(stmtTran.D("Patient Portion", 0) * stmtTran.D("Units"), 2);
                                    // A reversal line (negative Extended on a positive charge and
                                    // units) flips the share: Extended -80 gives the patient -25
                                    // and insurance -55, cancelling the original line.
                                    if (stmtTran.D("Extended", 0) < 0 && stmtTran.D("Charge") > 0 && stmtTran.D("Units") > 0)
                                        compound = -compound;
                                    patientAmt += compound;
                                    insuranceAmt += Math.Round(stmtTran.D("Extended") - compound, 2);
                                }
                                break;
                            case TranCode.TRAN_PATIENT_PAYMENT:
                            case TranCode.TRAN_ADJUSTMENT_CHARGE:
                            case TranCode.TRAN_ADJUSTMENT_CREDIT:
                            case TranCode.TRAN_REFUND:
                            case TranCode.TRAN_SALES_TAX:
                            case TranCode.TRAN_SALES_TAX_PAYMENT:
                                patientAmt += stmtTran.D("Extended");
                                break;
                            // Other types, such as deductible payments and notes, move neither
                            // side here but still count toward charged or creditAmt below.
                            default:
                                break;
                        }
                    }
                    else
                    {
                        patientAmt += stmtTran.D("Extended");
                    }

                    // This runs for every line whatever the responsibility, so the total reflects
                    // all detail amounts; a zero amount goes to charged.
                    if (stmtTran.D("Extended") < 0)
                        creditAmt = Math.Round(creditAmt + stmtTran.D("Extended"), 2);
                    else
                        charged = Math.Round(charged + stmtTran.D("Extended"), 2);

                    // Only full payments set the per-payer flags. Partial payments and insurance
                    // adjustments add to paidAmt, but HasInsurancePaid still sees that payer as
                    // unpaid.
                    switch (type)
                    {
                        case TranCode.TRAN_INSURANCE:
                        case TranCode.TRAN_UNCLASSIFIED:
                        case TranCode.TRAN_INVENTORY:
                            if (stmtTran.I("Charge Patient Only", 0) != 0)
                                balanceAmt = Math.Round(balanceAmt + (stmtTran.D("Extended") - (stmtTran.D("Patient Portion") * stmtTran.D("Units"))), 2);
                            break;
                        case TranCode.TRAN_INSURANCE_CHARGE_BACK:
                            balanceAmt = Math.Round(balanceAmt + stmtTran.D("Extended"), 2);
                            break;
                        case TranCode.TRAN_TERTIARY_PAYMENT:
                            paidAmt = Math.Round(paidAmt + stmtTran.D("Extended"), 2);
                            hasTertiaryPay = true;
                            break;
                        case TranCode.TRAN_SECONDARY_PAYMENT:
                            paidAmt = Math.Round(paidAmt + stmtTran.D("Extended"), 2);
                            hasSecondaryPay = true;
                            break;
                        case TranCode.TRAN_PRIMARY_PAYMENT:
                            paidAmt = Math.Round(paidAmt + stmtTran.D("Extended"), 2);
                            hasPrimaryPay = true;
                            break;
                        case TranCode.TRAN_INSURANCE_ADJUSTMENT:
                        case TranCode.TRAN_PRIMARY_PARTIAL_PAYMENT:
                        case TranCode.TRAN_SECONDARY_PARTIAL_PAYMENT:
                        case TranCode.TRAN_TERTIARY_PARTIAL_PAYMENT:
                            paidAmt = Math.Round(paidAmt + stmtTran.D("Extended"), 2);
                            break;
                        case TranCode.TRAN_REFUND:
                            refundAmt = Math.Round(refundAmt + stmtTran.D("Extended"), 2);
                            break;
                        default:
                            break;
                    }
                }

                bool bInsurancePaid = HasInsurancePaid(bIsPriBilled, stmt.I("priAcceptAssign", 0), hasPrimaryPay, bIsSecBilled, stmt.I("secAcceptAssign", 0),
                    hasSecondaryPay, bIsTerBilled, stmt.I("terAcceptAssign", 0), hasTertiaryPay);

                decimal total = Math.Round((charged) + (creditAmt), 2);

                // The copay is capped at what was charged: a copay of 20 on 150 charged stays 20,
                // and a copay of 200 becomes 150. When nothing is charged it stays 0.
                if (charged > .001m)
                {
                    coPayAmt = (dBillCopay < charged) ? dBillCopay : charged;
                }

                sbStruct.dCoPay = coPayAmt;

                if (bInsuranceIsResponsible)
                {
                    // Once every billed payer that accepts assignment has made a full payment, the
                    // whole net total is shown as the patient's. dNotCovered then holds the
                    // remaining balance plus payments, less the copay.
                    if (bInsurancePaid)
                    {
                        sbStruct.dPatient = total;
                        sbStruct.dInsurance = 0;
                        sbStruct.dNotCovered = Math.Round((balanceAmt) + (paidAmt) - (coPayAmt), 2);
                    }
                    else
                    {
                        // Before payment the copay moves from insurance to patient: patientAmt 25,
                        // insuranceAmt 55 and a copay of 20 give 45 and 35.
                        sbStruct.dPatient = Math.Round((patientAmt) + (coPayAmt), 2);
                        sbStruct.dInsurance = Math.Round((insuranceAmt) - (coPayAmt), 2);
                        sbStruct.dNotCovered = 0;
                    }
                }
                else
                {
                    sbStruct.dPatient = total;
                    sbStruct.dInsurance = 0;
                    sbStruct.dNotCovered = 0;
                    // Without a responsible insurer the copay is reported as zero even though it
                    // was computed above.
                    sbStruct.dCoPay = 0;
                }

                sbStruct.dBalance = total;

                sbStruct.dRefund = refundAmt;

                return sbStruct;
            }
        }

        /// <summary>
        /// Returns false with both outputs zero when the bill has no SALESTAX detail line.
        /// Otherwise the charge comes from the SALESTAX line read, and payments are the sum of
        /// lines on the same item with Sub Item above 1.
        /// </summary>
        internal static bool GetSalesTaxInfo(DbCon con , int billingNo, out decimal salesTaxCharge, out decimal salesTaxPayments)
        {
            using (var stmt = con.NewStmt())
            {
                stmt.AddPar("billNo", billingNo);
                if(stmt.Open(@"select bd.[Extended], bd.[Item] from [Billing Detail] bd where bd.[Billing] = @billNo and bd.[Transaction Code] = 'SALESTAX'"))
                {
                    var item = stmt.I("Item");
                    salesTaxCharge = stmt.D("Extended");

                    stmt.AddPar("billNo", billingNo);
                    stmt.AddPar("item", item);
                    // When Open reports no row, the payments are set to 0 instead.
                    if (stmt.Open(@"select sum(bd.[Extended]) totalPayments from [Billing Detail] bd where bd.[Billing] = @billNo and bd.[Item] = @item and bd.[Sub Item] > 1"))
                        salesTaxPayments = stmt.D("totalPayments", 0);
                    else
                        salesTaxPayments = 0;

                    return true;
                }
            }

            salesTaxCharge = salesTaxPayments = 0;
            return false;
        }

        /// <summary>
        /// Paid means at least one payer is billed and no billed payer that accepts assignment
        /// lacks a full payment. Billed payers that do not accept assignment never block this
        /// result. With nothing billed the result is false.
        /// </summary>
        static bool HasInsurancePaid(bool bPrimaryBilled, int nAcceptPrimary, bool bPrimaryPayment, 
            bool bSecondaryBilled, int nAcceptSecondary, bool bSecondaryPayment, 
            bool bTertiaryBilled, int nAcceptTertiary, bool bTertiaryPayment)
        {
            bool bInsurancePaid = false;
            if (bPrimaryBilled || bSecondaryBilled || bTertiaryBilled)
            {
                bInsurancePaid = true;
                if (((bPrimaryBilled) && (nAcceptPrimary == 1) && (bPrimaryPayment == false)) ||
                    ((bSecondaryBilled) && (nAcceptSecondary == 1) && (bSecondaryPayment == false)) ||
                    (((bTertiaryBilled) && (nAcceptTertiary == 1) && bTertiaryPayment == false)))
                {
                    bInsurancePaid = false;
                }
            }

            return bInsurancePaid;
        }
    }
}
