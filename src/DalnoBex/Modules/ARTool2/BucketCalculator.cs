/*
 * Splits an ordered result set of aging detail rows into groups by a key column and totals each
 * group into five aging buckets. The caller loops on ReadRow, which advances the statement, tracks
 * group boundaries and passes rows of the current group to Accumulate. Accumulate runs billing,
 * item and sub-item steps whose running totals persist across rows of the same billing, so the
 * steps depend on rows arriving in order. MultFactor makes credit-balance billings go through the
 * same comparisons as debit ones. Amounts within 0.001 of zero are treated as zero throughout.
 */
using System;
using Welnenix.DataAccessLayer;

namespace DalnoBex.Modules.ARTool2
{			
	public class BucketCalculator
	{
		/// <summary>
		/// Totals of the current group per bucket, index 0 to 4; cleared when the next group
		/// starts, so read them when ReadRow returns FlushGroup.
		/// </summary>
		public decimal[] ResultBuckets = new decimal[5];

		private string                       KeyValue;
		private int                          LastBilling = -1;
		private int                          LastItem    = -1;
		private int                          LastSubItem = -1;
		/// <summary>
		/// Lowest bucket index the shifting loop in SubItemChanged reaches; BillingChanged sets it
		/// to 2, or for credit billings to one above the lowest negative bucket, so it is at least
		/// 1 and k1 - 1 stays in range.
		/// </summary>
		private int                          LastAdjust  = -1;
		private decimal[]                    BillingBuckets            = new decimal[5];
		private decimal[]                    BillingEndTotals          = new decimal[5];
		private decimal[]                    BillingChargeSeeableTotals= new decimal[5];
		private decimal[]                    BillingChargeAdjustTotals = new decimal[5];
		private decimal[]                    ItemBuckets               = new decimal[5];
		private decimal[]                    DetailCreditBuckets       = new decimal[5];
		private State                        CntState = State.Start;

		/// <summary>
		/// 1 when the billing's full total is zero or positive, -1 when negative; MultFactor * x
		/// &gt; 0.001 then means x has the billing's sign and &lt; -0.001 means the opposite sign.
		/// </summary>
		private decimal MultFactor = 0;

		private decimal BillingAdjustNotShown = 0;
		private decimal ItemHideAdjust = 0;
		private decimal ItemCreditAdjust = 0;
		private bool    ShowItem = true;
		private decimal ItemNotShowAdjust = 0;
		private decimal ItemTotalCredit    = 0;
		
		public enum State { Start, NewGroup, Continue, FlushGroup, EOF };

		/// <summary>
		/// Reports NewGroup for a group's first row, Continue for more rows with the same key,
		/// FlushGroup once another key or the end is seen, then EOF. E.g. keys A, A, B give
		/// NewGroup, Continue, FlushGroup (ResultBuckets holds A), NewGroup, FlushGroup, EOF. An
		/// empty or null key throws MissingFieldException.
		/// </summary>
		public State ReadRow(DbStmt s, string keyFieldName)
		{
			if (CntState == State.EOF) return State.EOF;
			if (CntState == State.Start)
			{
				if (!s.Read())
					{ CntState = State.EOF; }
				else
				{
					KeyValue = s.S(keyFieldName);
					if ((KeyValue ?? "") == "")
						throw new MissingFieldException(string.Format("BucketCalculator:ReadRow - missing key value for '{0}'", keyFieldName));
					CntState = State.NewGroup;
				}
			}
			else if (CntState == State.NewGroup || CntState == State.Continue)
			{
				if (!s.Read())
					{ CntState = State.FlushGroup; }
				else if (s.S(keyFieldName) == KeyValue)
					{ CntState = State.Continue; }
				else
					{ CntState = State.FlushGroup; }
			}
			else if (CntState == State.FlushGroup)
			{
				// The row that ended the last group was read but not accumulated; it starts the
				// new group here, and IsEof is set when a failed Read caused the flush.
				if (s.IsEof)
					{ CntState = State.EOF; }
				else
				{
					KeyValue = s.S(keyFieldName);
					if ((KeyValue ?? "") == "")
						throw new MissingFieldException(string.Format("BucketCalculator:ReadRow - missing key value for '{0}'", keyFieldName));
					CntState = State.NewGroup;
				}
			}
			if (CntState != State.EOF && CntState != State.FlushGroup) Accumulate(s);
			return CntState;
		}

		private void Accumulate(DbStmt s)
		{
			// Only the previous row's ids are compared, so a repeated billing, item and sub item
			// adds nothing.
			if (CntState == State.NewGroup) Array.Clear(ResultBuckets, 0, ResultBuckets.Length);
			if (s.I("Billing Num") != this.LastBilling)
				BillingChanged(s);
			if (s.I("Item") != this.LastItem)
				ItemChanged(s);
			if (s.I("Sub Item") != this.LastSubItem)
				SubItemChanged(s);
		}
		
		private void BillingChanged(DbStmt s)
		{
			this.LastBilling = s.I("Billing Num");
			// Clearing the item and sub-item markers makes ItemChanged and SubItemChanged run for
			// this row as well.
			this.LastItem = -1;
			this.LastSubItem = -1;
			this.LastAdjust = 2;
			Array.Clear(this.BillingBuckets, 0, this.BillingBuckets.Length);
			this.MultFactor = s.D("Full Billing Total") > -0.001m? 1: -1;
			for (int k = 0; k < 5; k++)
			{
				this.BillingEndTotals[k] = s.D("Billing Bucket " + (k + 1).ToString() + " Charges Total");
				this.BillingChargeSeeableTotals[k] = s.D("Billing Bucket " + (k + 1).ToString() + " Payments Total");
				this.BillingChargeAdjustTotals[k] = 0;
			}
			this.BillingAdjustNotShown = s.D("Total Adjust Amount Not Shown");
			// For a credit billing, a positive not-shown adjustment is netted against negative
			// bucket end totals from bucket 4 down. E.g. adjustment 30, bucket 4 = -20, bucket 3 =
			// -50: bucket 4 becomes 0 with 10 left, bucket 3 becomes -40 and nothing is left.
			if (this.MultFactor < 0)
			{
				decimal unallocated = this.BillingAdjustNotShown;
				for (int i = 4; i >= 0; i--)
				{
					if (this.MultFactor * this.BillingEndTotals[i] > 0.001m)
					{
						LastAdjust = i + 1;
						if (this.MultFactor * unallocated < -0.001m)
						{
							if (this.MultFactor * (this.BillingEndTotals[i] + unallocated) < -0.001m)
							{
								unallocated += this.BillingEndTotals[i];
								this.BillingEndTotals[i] = 0;
							}
							else
							{
								this.BillingEndTotals[i] += unallocated;
								unallocated = 0;
							}
							// If the netted end total exceeds the loaded seeable total, the excess
							// becomes the adjust total and seeable is set to the end total;
							// otherwise seeable becomes end minus seeable and adjust takes the end
							// total.
							if (this.MultFactor * (this.BillingEndTotals[i] - this.BillingChargeSeeableTotals[i]) < -0.001m)
							{
								this.BillingChargeAdjustTotals[i] = this.BillingEndTotals[i] - this.BillingChargeSeeableTotals[i];
								this.BillingChargeSeeableTotals[i] = this.BillingEndTotals[i];
							}
							else
							{
								this.BillingChargeSeeableTotals[i] = this.BillingEndTotals[i] - this.BillingChargeSeeableTotals[i];
								this.BillingChargeAdjustTotals[i] = this.BillingEndTotals[i];
							}
						}
						else
						{
							this.BillingChargeAdjustTotals[i] = this.BillingEndTotals[i];
						}
					}
				}
			}
		}
		private void ItemChanged(DbStmt s)
		{
			this.LastItem = s.I("Item");
			this.LastSubItem = -1;
			this.ItemHideAdjust = 0;
			this.ItemCreditAdjust = 0;
			Array.Clear(this.ItemBuckets, 0, this.ItemBuckets.Length);
			// An item is hidden when its total and shown total disagree in sign: negative total
			// with shown at or above -0.001, or positive total with shown below 0.001.
			if (s.D("Item Total") < -0.001m && s.D("Shown Item Total") > -0.001m ||
				s.D("Item Total") > 0.001m && s.D("Shown Item Total") < 0.001m)
			{
				if (this.MultFactor < 0 && this.MultFactor * s.D("Item Total") > 0.001m)
				{
					if (this.MultFactor * (s.D("Item Total") + this.BillingAdjustNotShown) < -0.001m)
					{
						this.BillingAdjustNotShown += s.D("Item Total");
					}
					else
					{
						this.BillingAdjustNotShown = 0;
					}
				}
				this.ShowItem = false;
			}
			else
			{
				this.ShowItem = true;
			}
			// Indexes the five-element arrays, so it must be 0 to 4.
			int nBucket = s.I("Detail Age Bucket");
			decimal nAmount = s.D("Item Total");
			// An opposite-sign running total already in this bucket is netted in, e.g. MultFactor
			// 1, bucket -30, item 100 gives 70.
			if (this.MultFactor * this.BillingBuckets[nBucket] < -0.001m)
			{
				nAmount += this.BillingBuckets[nBucket];
			}
			this.ItemNotShowAdjust = 0;
			// A shown, billing-signed item absorbs an opposite-signed not-shown adjustment, e.g.
			// MultFactor 1, amount 70, adjustment -20 leaves 50, lowers the seeable total by 20
			// and clears the adjustment.
			if (this.ShowItem && this.MultFactor * this.BillingAdjustNotShown < -0.001m &&
				this.MultFactor * nAmount > 0.001m)
			{
				decimal nShownTotalAdjust;
				if (this.MultFactor * (nAmount + this.BillingAdjustNotShown) < -0.001m)
				{
					this.BillingChargeSeeableTotals[nBucket] -= nAmount;
					ItemNotShowAdjust -= nAmount;
					nShownTotalAdjust = nAmount;
					this.BillingAdjustNotShown += nAmount;
					nAmount = 0;
				}
				else
				{
					this.BillingChargeSeeableTotals[nBucket] += this.BillingAdjustNotShown;
					ItemNotShowAdjust += this.BillingAdjustNotShown;
					nShownTotalAdjust = -1 * this.BillingAdjustNotShown;
					nAmount += this.BillingAdjustNotShown;
					this.BillingAdjustNotShown = 0;
				}
				if (this.MultFactor * this.BillingBuckets[nBucket] < 0.001m)
				{
					this.ShowItem = true;
				}
				else
				{
					nShownTotalAdjust -= s.D("Shown Item Total");
					nAmount = s.D("Shown Item Total") + nShownTotalAdjust;
					// When adding the remaining adjustment would flip a billing-signed seeable
					// total's sign, that total is zeroed and the rest carries to the next lower
					// bucket; otherwise it takes the whole adjustment.
					for (int k1 = 4; k1 >= 0; k1--)
					{
						if (this.MultFactor * this.BillingChargeSeeableTotals[k1] > 0.001m)
						{
							if (this.MultFactor * (this.BillingChargeSeeableTotals[k1] + nShownTotalAdjust) < -0.001m)
							{
								nShownTotalAdjust += this.BillingChargeSeeableTotals[k1];
								this.BillingChargeSeeableTotals[k1] = 0;
							}
							else
							{
								this.BillingChargeSeeableTotals[k1] += nShownTotalAdjust;
								nShownTotalAdjust = 0;
							}
						}
					}
					if (this.MultFactor * nAmount < -0.001m)
					{
						this.ShowItem = false;
					}
					else
					{
						this.ShowItem = true;
					}
				}
			}
			// E.g. MultFactor 1, total 100, shown 120 records -20 as hide adjustment; a total
			// without the billing's sign instead records the negated shown total as not-shown
			// adjustment.
			if (this.ShowItem)
			{
				if (this.MultFactor * s.D("Item Total") > 0.001m)
				{
					nAmount = s.D("Item Total") - s.D("Shown Item Total");
					if (this.MultFactor * nAmount < -0.001m)
					{
						this.ItemHideAdjust += nAmount;
					}
				}
				else
				{
					this.ItemNotShowAdjust = -1 * s.D("Shown Item Total");
					this.ItemHideAdjust = s.D("Shown Item Total") - s.D("Item Total");
				}
			}
			if (this.MultFactor * s.D("Item Total") < -0.001m)
			{
				this.ItemTotalCredit = s.D("Item Total");
			}
			else
			{
				this.ItemTotalCredit = 0;
			}
		}
		private void SubItemChanged(DbStmt s)
		{
			this.LastSubItem = s.I("Sub Item");
			int nBucket = s.I("Detail Age Bucket");
			// Rows that have Insurance Portion use it, otherwise Patient Portion, so result sets
			// with either column work.
			decimal nAmount = s.HasFld("Insurance Portion")? s.D("Insurance Portion"): s.D("Patient Portion");
			// Holds only this sub item's contribution per bucket until it is added to the billing
			// and group totals.
			Array.Clear(this.DetailCreditBuckets, 0, this.DetailCreditBuckets.Length);
			if (this.MultFactor * nAmount < -0.001m && this.MultFactor * this.ItemCreditAdjust < -0.001m)
			{
				for (int k1 = 4; k1 >= 0; k1--)
				{
					if (this.MultFactor * (this.BillingChargeSeeableTotals[k1] + this.ItemCreditAdjust) < -0.001m)
					{
						this.ItemCreditAdjust += this.BillingChargeSeeableTotals[k1];
						this.BillingChargeSeeableTotals[k1] = 0;
					}
					else
					{
						this.BillingChargeSeeableTotals[k1] += this.ItemCreditAdjust;
						ItemCreditAdjust = 0;
					}
				}
			}
			// Hidden or deleted rows place nothing in a bucket, so they add zero in the steps
			// below.
			if (this.ShowItem && s.I("Row Deleted") == 0)
			{
				// E.g. MultFactor 1, amount 50, hide adjustment -20 leaves 30 and lowers the
				// bucket's seeable total by 20.
				if (this.MultFactor * this.ItemHideAdjust < -0.001m && this.MultFactor * nAmount > 0.001m)
				{
					if (this.MultFactor * (nAmount + this.ItemHideAdjust) < -0.001m)
					{
						this.BillingChargeSeeableTotals[nBucket] -= this.ItemHideAdjust;
						this.ItemHideAdjust += nAmount;
						nAmount = 0;
					}
					else
					{
						this.BillingChargeSeeableTotals[nBucket] += this.ItemHideAdjust;
						nAmount += this.ItemHideAdjust;
						this.ItemHideAdjust = 0;
					}
				}
				// An opposite-signed amount is split: the part matching a billing-signed not-shown
				// adjustment is spread over the seeable totals from bucket 4 down, and any
				// remainder goes to the row's own bucket.
				if (this.MultFactor * nAmount < -0.001m && this.MultFactor * this.ItemNotShowAdjust > 0.001m)
				{
					decimal nCreditToAllocate = 0;
					if (this.MultFactor * nAmount < -0.001m)
					{
						nCreditToAllocate = nAmount;
						if (this.MultFactor * (nCreditToAllocate + this.ItemNotShowAdjust) < -0.001m)
						{
							nAmount += this.ItemNotShowAdjust;
							nCreditToAllocate = -1 * this.ItemNotShowAdjust;
							this.ItemNotShowAdjust = 0;
						}
						else
						{
							nAmount = 0;
							this.ItemNotShowAdjust += nCreditToAllocate;
						}
					}
					if (nCreditToAllocate > 0.001m && this.ItemHideAdjust > 0.001m)
					{
						nCreditToAllocate -= this.ItemHideAdjust;
					}
					for (int k1 = 4; k1 >= 0; k1--)
					{
						if (this.MultFactor * (this.BillingChargeSeeableTotals[k1] + nCreditToAllocate) < 0.001m)
						{
							this.DetailCreditBuckets[k1] -= this.BillingChargeSeeableTotals[k1];
							nCreditToAllocate += this.BillingChargeSeeableTotals[k1];
							this.BillingChargeSeeableTotals[k1] = 0;
						}
						else
						{
							this.DetailCreditBuckets[k1] += nCreditToAllocate;
							this.BillingChargeSeeableTotals[k1] += nCreditToAllocate;
							nCreditToAllocate = 0;
						}
					}
					if (nAmount < -0.001m || nAmount > 0.001m)
					{
						this.DetailCreditBuckets[nBucket] += nAmount;
					}
				}
				else
				{
					// A billing-signed amount first pays down an opposite-signed not-shown
					// adjustment; what remains goes to the row's own bucket.
					if (this.MultFactor * nAmount > 0.001m && this.MultFactor * this.ItemNotShowAdjust < -0.001m)
					{
						if (this.MultFactor * (nAmount + this.ItemNotShowAdjust) < -0.001m)
						{
							this.ItemNotShowAdjust += nAmount;
							nAmount = 0;
						}
						else
						{
							nAmount += this.ItemNotShowAdjust;
							this.ItemNotShowAdjust = 0;
						}
					}
					this.DetailCreditBuckets[nBucket] += nAmount;
				}
			}
			// Billing-signed amounts move credits from buckets 4 down to LastAdjust one bucket
			// lower against that bucket's opposite-signed adjust total, carrying the adjust total
			// along.
			if (this.MultFactor * nAmount > 0.001m)
			{
				for (int k1 = 4; k1 >= this.LastAdjust; k1--)
				{
					if (this.MultFactor * this.DetailCreditBuckets[k1] > 0.001m &&
						this.MultFactor * this.BillingChargeAdjustTotals[k1] < -0.001m)
					{
						if (this.MultFactor * (this.DetailCreditBuckets[k1] + this.BillingChargeAdjustTotals[k1]) < -0.001m)
						{
							this.BillingChargeAdjustTotals[k1] += this.DetailCreditBuckets[k1];
							this.DetailCreditBuckets[k1 - 1] += this.DetailCreditBuckets[k1];
							this.BillingChargeAdjustTotals[k1 - 1] -= this.DetailCreditBuckets[k1];
							this.DetailCreditBuckets[k1] = 0;
						}
						else
						{
							this.DetailCreditBuckets[k1] += this.BillingChargeAdjustTotals[k1];
							this.DetailCreditBuckets[k1 - 1] -= this.BillingChargeAdjustTotals[k1];
							this.BillingChargeAdjustTotals[k1 - 1] += this.BillingChargeAdjustTotals[k1];
							this.BillingChargeAdjustTotals[k1] = 0;
						}
					}
				}
			}
			// BillingBuckets feed the next ItemChanged netting; ResultBuckets form the group
			// result.
			for (int k = 0; k <= 4; k++)
			{
				this.BillingBuckets[k] += DetailCreditBuckets[k];
				this.ResultBuckets[k] += DetailCreditBuckets[k];
			}
		}
	}
}
