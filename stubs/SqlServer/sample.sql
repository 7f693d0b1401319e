-- A small practice to try every module on. Loaded by setup.sh after practice.sql.
--
-- Service dates are relative to the day of loading (current_date - 45, ...) so the aging
-- buckets (0-30, 31-60, 61-90, 91-120, > 120 days) stay right over time.
--
-- Patient balances below are what src/DalnoBex/DalnoBexModel/Billing.cs SplitBilling computes
-- (dPatient / dInsurance):
--   billing  chart  insurance                       patient   insurance  total
--   1001     P0001  BCBS pri billed, unpaid          0.00     130.00     130.00
--   1002     P0001  BCBS pri billed, unpaid          40.00     160.00     200.00
--   1003     P0002  none                            -30.00 (credit)        -30.00
--   1004     P0004  none                             80.00                  80.00
--   1005     P0003  AETNA pri billed and paid        30.00       0.00      30.00
--   1006     P0004  AETNA [Bill Primary] = 1         25.00     125.00     150.00
--   1007     P0005  none                             75.00                  75.00
--   1008     P0005  WCOMP billed, accept assign 0   180.00       0.00     180.00
--   1009     P0006  MCR paid, BCBS sec billed        0.00      40.00      40.00
--   1010     P0007  MCR pri billed, unpaid           10.00     160.00     170.00
--   1011     P0008  none, paid in full               0.00                   0.00
--   1012     P0001  none                            -25.00 (credit)        -25.00

------------------------------------------------------------------------------------------
-- Reference data
------------------------------------------------------------------------------------------

insert into "provider" ("code", "name", "last name", "first name", "middle initial") values
	('DR01', '', 'Smith', 'Ann', 'K'),
	('DR02', '', 'Jones', 'Robert', ''),
	('GRP1', 'Valley Family Clinic', '', '', '');

-- [Insurance Type]: 0 Commercial, 1 Medicare, 2 Medicaid, 3 Champus, 4 Workers Comp,
-- 5 Blue Cross, 6 HMO, 7 Other.
insert into "insurance" ("code", "name", "phone", "address 1", "city", "state", "zip code",
		"pri ins category", "sec ins category", "ter ins category", "insurance type",
		"timely filing days", "accept assignment") values
	('BCBS', 'Blue Cross Blue Shield', '(800) 555-0101', 'PO Box 1001', 'Springfield', 'IL', '62701', 'COMM', 'BLUE', '', 5, 90, 1),
	('MCR', 'Medicare Part B', '(800) 555-0102', 'PO Box 2002', 'Indianapolis', 'IN', '46204', 'GOVT', 'MCR', '', 1, 365, 1),
	('AETNA', 'Aetna', '(800) 555-0103', 'PO Box 3003', 'Hartford', 'CT', '06156', 'COMM', 'HMO', '', 0, 120, 1),
	('WCOMP', 'State Workers Comp Fund', '(800) 555-0104', '400 State St', 'Springfield', 'IL', '62702', 'WC', '', '', 4, 0, 0);

-- One code of every [Type] (TranCode.TRAN_*).
insert into "transaction code" ("code", "description", "type") values
	('99203', 'Office visit, new patient, low', 0),              -- TRAN_INSURANCE
	('99212', 'Office visit, established, straightforward', 0),
	('99213', 'Office visit, established, low', 0),
	('99214', 'Office visit, established, moderate', 0),
	('MISC', 'Supplies, not billed to insurance', 1),           -- TRAN_UNCLASSIFIED
	('INSPAY', 'Primary insurance payment', 2),                 -- TRAN_PRIMARY_PAYMENT
	('PATPAY', 'Patient payment', 3),                           -- TRAN_PATIENT_PAYMENT
	('ADJCHG', 'Adjustment charge', 4),                         -- TRAN_ADJUSTMENT_CHARGE
	('LATEFEE', 'Late fee', 4),
	('ADJCRD', 'Adjustment credit', 5),                         -- TRAN_ADJUSTMENT_CREDIT
	('XFERCR', 'Patient credit transfer', 5),
	('SECPAY', 'Secondary insurance payment', 6),               -- TRAN_SECONDARY_PAYMENT
	('DEDPAY', 'Deductible payment', 7),                        -- TRAN_DEDUCTIBLE_PAYMENT
	('INSADJ', 'Insurance adjustment', 8),                      -- TRAN_INSURANCE_ADJUSTMENT
	('TERPAY', 'Tertiary insurance payment', 9),                -- TRAN_TERTIARY_PAYMENT
	('PRIPART', 'Primary insurance partial payment', 10),       -- TRAN_PRIMARY_PARTIAL_PAYMENT
	('SECPART', 'Secondary insurance partial payment', 11),     -- TRAN_SECONDARY_PARTIAL_PAYMENT
	('TERPART', 'Tertiary insurance partial payment', 12),      -- TRAN_TERTIARY_PARTIAL_PAYMENT
	('CHGBACK', 'Insurance charge back', 13),                   -- TRAN_INSURANCE_CHARGE_BACK
	('INV01', 'Knee brace', 14),                                -- TRAN_INVENTORY
	('REFUND', 'Patient refund', 15),                           -- TRAN_REFUND
	('SALESTAX', 'Sales tax', 16),                              -- TRAN_SALES_TAX
	('TAXPAY', 'Sales tax payment', 17),                        -- TRAN_SALES_TAX_PAYMENT
	('NOTE', 'Note', 18);                                       -- TRAN_NOTE

insert into "guarantor" ("code", "last name", "first name", "middle initial", "address 1", "city", "state", "zip code",
		"home phone", "work phone", "work extension", "mobile phone") values
	('G001', 'Evans', 'Frank', 'T', '12 Oak St', 'Springfield', 'IL', '62704', '(217) 555-0141', '(217) 555-0142', '204', '(217) 555-0143'),
	('G002', 'Foster', 'Grace', '', '98 Elm Ave', 'Chatham', 'IL', '62629', '(217) 555-0151', '(217) 555-0152', '', '');

-- [Sex]: 0 male, 1 female. Responsible party: the patient itself ([Responsible Party -
-- Patient] = its own chart), another patient, or a guarantor.
insert into "patient" ("chart number", "last name", "first name", "middle initial", "middle name",
		"address 1", "address 2", "city", "state", "zip code", "zip plus 4",
		"home phone", "work phone", "work extension", "mobile phone", "main phone", "home email", "work email",
		"sex", "birth date", "patient code", "patient type", "new patient date",
		"responsible party - patient", "responsible party - guarantor",
		"primary code", "secondary code", "tertiary code",
		"primary insured id", "primary policy", "secondary insured id", "secondary policy",
		"hold code 1", "hold code 2", "status", "inactive", "collection status") values
	-- self, BCBS; has a credit (1012) and a positive balance (1002): Move Patient Credit within one chart
	('P0001', 'Adams', 'Alice', 'M', 'Marie', '101 Main St', 'Apt 2', 'Springfield', 'IL', '62701', '1234',
		'(217) 555-0101', '(217) 555-0102', '12', '(217) 555-0103', '(217) 555-0101', 'alice.adams@example.com', 'aadams@work.example.com',
		1, '1980-03-14', 'EST', 'SELF', '2015-06-01', 'P0001', '', 'BCBS', '', '', 'XYZ123456789', 'GRP100', '', '', '', '', 0, 0, ''),
	-- self, no insurance; net patient credit (1003)
	('P0002', 'Brown', 'Robert', 'J', 'James', '202 Pine Rd', '', 'Springfield', 'IL', '62702', '',
		'(217) 555-0201', '', '', '(217) 555-0203', '', 'rbrown@example.com', '',
		0, '1975-11-02', 'EST', 'SELF', '2018-02-15', 'P0002', '', '', '', '', '', '', '', '', 'STMT', '', 0, 0, 'PAYPL'),
	-- child: responsible party is patient P0004 (her mother), AETNA via the mother
	('P0003', 'Clark', 'Carol', '', '', '303 Birch Ln', '', 'Rochester', 'IL', '62563', '',
		'(217) 555-0301', '', '', '', '', '', '',
		1, '2016-07-22', 'PED', 'DEP', '2016-08-01', 'P0004', '', 'AETNA', '', '', 'AET555000111', 'AETGRP7', '', '', '', '', 0, 0, ''),
	-- self, AETNA; positive balances (1004, 1006)
	('P0004', 'Clark', 'Diana', 'L', 'Louise', '303 Birch Ln', '', 'Rochester', 'IL', '62563', '',
		'(217) 555-0301', '(217) 555-0402', '', '(217) 555-0403', '', 'diana.clark@example.com', '',
		1, '1988-07-09', 'EST', 'SELF', '2016-08-01', 'P0004', '', 'AETNA', '', '', 'AET555000111', 'AETGRP7', '', '', '', '', 0, 0, ''),
	-- guarantor G001 (his father), workers comp
	('P0005', 'Evans', 'Ethan', '', '', '12 Oak St', '', 'Springfield', 'IL', '62704', '',
		'(217) 555-0141', '', '', '(217) 555-0503', '', '', 'ethan.evans@work.example.com',
		0, '2001-01-30', 'NEW', 'WC', '2024-01-10', '', 'G001', 'WCOMP', '', '', 'WC-778899', 'CLAIM-4411', '', '', 'COLL', '', 0, 0, 'COLL'),
	-- guarantor G002 (her daughter), Medicare primary, BCBS secondary
	('P0006', 'Foster', 'Fiona', 'R', 'Rose', '98 Elm Ave', '', 'Chatham', 'IL', '62629', '',
		'(217) 555-0151', '', '', '', '', 'fiona.foster@example.com', '',
		1, '1948-12-05', 'EST', 'SR', '2010-04-20', '', 'G002', 'MCR', 'BCBS', '', '1EG4TE5MK72', '', 'XYZ987654321', 'GRP200', '', '', 0, 0, ''),
	-- self, Medicare, hold code; inventory and sales tax lines (1010)
	('P0007', 'Garcia', 'George', '', '', '55 Cedar Ct', '', 'Springfield', 'IL', '62703', '',
		'(217) 555-0701', '(217) 555-0702', '', '(217) 555-0703', '', '', '',
		0, '1955-05-17', 'EST', 'SR', '2012-09-09', 'P0007', '', 'MCR', '', '', '2HJ8UK3RT45', '', '', '', 'NOSTMT', 'VIP', 0, 0, ''),
	-- self, inactive, no insurance, paid in full
	('P0008', 'Hill', 'Hannah', '', '', '7 Willow Way', '', 'Sherman', 'IL', '62684', '',
		'', '', '', '(217) 555-0803', '', 'hannah.hill@example.com', '',
		1, '1992-09-25', 'EST', 'SELF', '2019-03-03', 'P0008', '', '', '', '', '', '', '', '', '', '', 0, 1, '');

insert into "collection status" ("code", "description") values
	('COLL', 'Sent to collection agency'),
	('HOLD', 'Hold, do not pursue'),
	('PAYPL', 'On a payment plan'),
	('BANK', 'Bankruptcy');

-- Aging bucket limits in days: MainPresenter.LoadBucketLabels reads [Setting ID] 3..6,
-- [Value] as text.
insert into "practice setting" ("setting id", "value", "description") values
	(3, '30', 'A/R aging bucket 1 ends (days)'),
	(4, '60', 'A/R aging bucket 2 ends (days)'),
	(5, '90', 'A/R aging bucket 3 ends (days)'),
	(6, '120', 'A/R aging bucket 4 ends (days)');

-- [Status] 9 = recall (Patient Export's Next Recall Date: the earliest from today on).
insert into "appointment" ("appointment id", "chart", "appt date", "provider", "status", "note") values
	(1, 'P0001', current_date + 30, 'DR01', 9, 'Annual physical recall'),
	(2, 'P0003', current_date + 60, 'DR01', 9, 'Well child recall'),
	(3, 'P0007', current_date - 10, 'DR02', 1, 'Follow-up, kept'),
	(4, 'P0004', current_date + 14, 'GRP1', 9, 'Diabetes check recall'),
	(5, 'P0002', current_date - 20, 'DR02', 9, 'Past recall, not kept'),
	(6, 'P0007', current_date + 90, 'DR02', 9, 'Blood pressure recall');

------------------------------------------------------------------------------------------
-- Billings
------------------------------------------------------------------------------------------
-- [Total], [Charges], [Payments] and [Prim/Sec Ins Payment] are set from the details at the
-- end. [Prim/Sec/Tert Accept Assign] copy the insurance's [Accept Assignment].

insert into "billing header" ("billing", "chart", "provider", "ref physician code", "facility", "location",
		"primary code", "secondary code", "tertiary code", "bill primary", "bill secondary", "bill tertiary",
		"insurance flag", "prim accept assign", "sec accept assign", "tert accept assign",
		"copay", "created date", "billing status code", "collection status") values
	-- 1001: insurance aging 31-60; BCBS billed (history type 1), unpaid; copay 20 paid at the
	--       visit: patient 0.00, insurance 130.00
	(1001, 'P0001', 'DR01', 'REF1', 'MAIN', 'OFF1', 'BCBS', '', '', 0, 0, 0, 0, 1, 0, 0, 20.00, current_date - 45, '', ''),
	-- 1002: insurance aging 91-120; BCBS billed, unpaid; patient portion 40 (coinsurance):
	--       patient 40.00 (positive patient balance), insurance 160.00
	(1002, 'P0001', 'DR01', 'REF1', 'MAIN', 'OFF1', 'BCBS', '', '', 0, 0, 0, 0, 1, 0, 0, 0, current_date - 100, '', ''),
	-- 1003: no insurance; patient paid 150 on a 120 visit: patient CREDIT -30.00
	--       (Move Patient Credit source)
	(1003, 'P0002', 'DR02', '', 'MAIN', 'OFF2', '', '', '', 0, 0, 0, 0, 0, 0, 0, 0, current_date - 75, '', ''),
	-- 1004: no insurance (not covered), unpaid: patient 80.00 (Move Patient Credit destination
	--       for P0002's credit)
	(1004, 'P0004', 'DR02', '', 'NORTH', 'OFF2', '', '', '', 0, 0, 0, 0, 0, 0, 0, 0, current_date - 10, 'SELFPAY', ''),
	-- 1005: AETNA billed and paid 120 + adjusted 50 on 200: the rest is the patient's,
	--       patient 30.00 in > 120 days; responsible party is patient P0004
	(1005, 'P0003', 'DR01', 'REF2', 'MAIN', 'OFF1', 'AETNA', '', '', 0, 0, 0, 0, 1, 0, 0, 0, current_date - 200, '', ''),
	-- 1006: AETNA to be billed ([Bill Primary] = 1, no history yet), unpaid; patient portion 25:
	--       patient 25.00, insurance 125.00, 0-30 days
	(1006, 'P0004', 'GRP1', '', 'NORTH', 'OFF2', 'AETNA', '', '', 1, 0, 0, 1, 1, 0, 0, 0, current_date - 10, '', ''),
	-- 1007: no insurance; visit 100 + supplies 15 (unclassified) + late fee 10 (adjustment
	--       charge) - payment 50: patient 75.00, responsible guarantor G001
	(1007, 'P0005', 'DR02', '', 'MAIN', 'OFF1', '', '', '', 0, 0, 0, 0, 0, 0, 0, 0, current_date - 45, '', 'COLL'),
	-- 1008: workers comp billed but does not accept assignment, so insurance is not
	--       responsible: patient 180.00, 61-90 days, guarantor G001
	(1008, 'P0005', 'DR02', '', 'MAIN', 'OFF1', 'WCOMP', '', '', 0, 0, 0, 0, 0, 0, 0, 0, current_date - 75, '', ''),
	-- 1009: Medicare paid 140 + adjusted 20; BCBS secondary billed (history type 2), unpaid:
	--       insurance 40.00 (secondary responsible), patient 0.00; open A/R assignment
	(1009, 'P0006', 'DR01', 'REF1', 'MAIN', 'OFF1', 'MCR', 'BCBS', '', 0, 0, 0, 0, 1, 1, 0, 0, current_date - 200, '', 'HOLD'),
	-- 1010: Medicare billed, unpaid; visit 120 + knee brace 50 (inventory, patient portion 10)
	--       + sales tax 4 paid: patient 10.00, insurance 160.00, 0-30 days
	(1010, 'P0007', 'GRP1', '', 'NORTH', 'OFF2', 'MCR', '', '', 0, 0, 0, 0, 1, 0, 0, 0, current_date - 10, '', ''),
	-- 1011: no insurance; paid 60, small balance written off 40: zero balance (not aged)
	(1011, 'P0008', 'DR01', '', 'MAIN', 'OFF1', '', '', '', 0, 0, 0, 0, 0, 0, 0, 0, current_date - 200, '', ''),
	-- 1012: cosmetic visit, not billed to insurance; paid 85 on 60: patient CREDIT -25.00
	--       (Move Patient Credit source within P0001, to 1002)
	(1012, 'P0001', 'DR02', '', 'MAIN', 'OFF1', '', '', '', 0, 0, 0, 0, 0, 0, 0, 0, current_date - 75, '', '');

-- [Sub Item] 0 is the line, 1.. the payments and adjustments applied to it. [Charge] is per
-- unit and positive; [Extended] is signed (charges +, payments and credits -).
-- [Patient Portion] is per unit, on insurance-type charges.
insert into "billing detail" ("unique id", "billing", "chart", "item", "sub item", "transaction code", "provider code",
		"service date 1", "service date 2", "created date", "created date - auto", "entry date", "entry time",
		"units", "charge", "extended", "patient portion",
		"diagnosis 1", "diagnosis 2", "diagnosis 3", "modifier 1", "modifier 2", "print detail", "detail note") values
	-- 1001
	(1, 1001, 'P0001', 1, 0, '99213', 'DR01', current_date - 45, current_date - 45, current_date - 45, current_date - 45, current_date - 45, '1753-01-01 09:15', 1, 150.00, 150.00, 0, 'J06.9', '', '', '', '', 1, ''),
	(2, 1001, 'P0001', 1, 1, 'PATPAY', 'DR01', current_date - 45, current_date - 45, current_date - 45, current_date - 45, current_date - 45, '1753-01-01 09:40', 1, 20.00, -20.00, 0, '', '', '', '', '', 1, 'Copay at visit'),
	-- 1002
	(3, 1002, 'P0001', 1, 0, '99214', 'DR01', current_date - 100, current_date - 100, current_date - 100, current_date - 100, current_date - 100, '1753-01-01 10:00', 1, 200.00, 200.00, 40.00, 'M54.5', 'M25.561', '', '25', '', 1, ''),
	-- 1003
	(4, 1003, 'P0002', 1, 0, '99203', 'DR02', current_date - 75, current_date - 75, current_date - 75, current_date - 75, current_date - 75, '1753-01-01 11:20', 1, 120.00, 120.00, 0, 'Z00.00', '', '', '', '', 1, ''),
	(5, 1003, 'P0002', 1, 1, 'PATPAY', 'DR02', current_date - 60, current_date - 60, current_date - 60, current_date - 60, current_date - 60, '1753-01-01 14:05', 1, 150.00, -150.00, 0, '', '', '', '', '', 1, 'Check 2231, overpaid'),
	-- 1004
	(6, 1004, 'P0004', 1, 0, '99213', 'DR02', current_date - 10, current_date - 10, current_date - 10, current_date - 10, current_date - 10, '1753-01-01 08:30', 1, 80.00, 80.00, 0, 'R51.9', '', '', '', '', 1, 'Not covered'),
	-- 1005
	(7, 1005, 'P0003', 1, 0, '99214', 'DR01', current_date - 200, current_date - 200, current_date - 200, current_date - 200, current_date - 200, '1753-01-01 15:45', 1, 200.00, 200.00, 0, 'J45.909', '', '', '', '', 1, ''),
	(8, 1005, 'P0003', 1, 1, 'INSPAY', 'DR01', current_date - 170, current_date - 170, current_date - 170, current_date - 170, current_date - 170, '1753-01-01 09:00', 1, 120.00, -120.00, 0, '', '', '', '', '', 1, 'AETNA EOB 5521'),
	(9, 1005, 'P0003', 1, 2, 'INSADJ', 'DR01', current_date - 170, current_date - 170, current_date - 170, current_date - 170, current_date - 170, '1753-01-01 09:01', 1, 50.00, -50.00, 0, '', '', '', '', '', 1, 'Contractual adjustment'),
	-- 1006
	(10, 1006, 'P0004', 1, 0, '99213', 'DR01', current_date - 10, current_date - 10, current_date - 10, current_date - 10, current_date - 10, '1753-01-01 13:10', 1, 150.00, 150.00, 25.00, 'E11.9', 'I10', '', '', '', 1, ''),
	-- 1007
	(11, 1007, 'P0005', 1, 0, '99213', 'DR02', current_date - 45, current_date - 45, current_date - 45, current_date - 45, current_date - 45, '1753-01-01 16:00', 1, 100.00, 100.00, 0, 'S93.401A', '', '', '', '', 1, ''),
	(12, 1007, 'P0005', 2, 0, 'MISC', 'DR02', current_date - 45, current_date - 45, current_date - 45, current_date - 45, current_date - 45, '1753-01-01 16:02', 3, 5.00, 15.00, 0, '', '', '', '', '', 1, 'Ace bandages'),
	(13, 1007, 'P0005', 3, 0, 'LATEFEE', 'DR02', current_date - 15, current_date - 15, current_date - 15, current_date - 15, current_date - 15, '1753-01-01 08:00', 1, 10.00, 10.00, 0, '', '', '', '', '', 1, ''),
	(14, 1007, 'P0005', 1, 1, 'PATPAY', 'DR02', current_date - 30, current_date - 30, current_date - 30, current_date - 30, current_date - 30, '1753-01-01 12:00', 1, 50.00, -50.00, 0, '', '', '', '', '', 1, 'Paid by guarantor'),
	-- 1008
	(15, 1008, 'P0005', 1, 0, '99214', 'DR02', current_date - 75, current_date - 75, current_date - 75, current_date - 75, current_date - 75, '1753-01-01 10:30', 1, 180.00, 180.00, 0, 'S93.401A', 'W10.9XXA', '', '', '', 1, 'Work injury'),
	-- 1009
	(16, 1009, 'P0006', 1, 0, '99214', 'DR01', current_date - 200, current_date - 200, current_date - 200, current_date - 200, current_date - 200, '1753-01-01 09:30', 1, 200.00, 200.00, 0, 'I10', 'E78.5', 'Z79.899', '25', '', 1, ''),
	(17, 1009, 'P0006', 1, 1, 'INSPAY', 'DR01', current_date - 170, current_date - 170, current_date - 170, current_date - 170, current_date - 170, '1753-01-01 09:00', 1, 140.00, -140.00, 0, '', '', '', '', '', 1, 'Medicare EOB 7781'),
	(18, 1009, 'P0006', 1, 2, 'INSADJ', 'DR01', current_date - 170, current_date - 170, current_date - 170, current_date - 170, current_date - 170, '1753-01-01 09:01', 1, 20.00, -20.00, 0, '', '', '', '', '', 1, 'Medicare write-off'),
	-- 1010
	(19, 1010, 'P0007', 1, 0, '99213', 'DR02', current_date - 10, current_date - 10, current_date - 10, current_date - 10, current_date - 10, '1753-01-01 11:00', 1, 120.00, 120.00, 0, 'I10', '', '', '', '', 1, ''),
	(20, 1010, 'P0007', 2, 0, 'INV01', 'DR02', current_date - 10, current_date - 10, current_date - 10, current_date - 10, current_date - 10, '1753-01-01 11:05', 1, 50.00, 50.00, 10.00, 'M17.11', '', '', 'RT', '', 1, ''),
	(21, 1010, 'P0007', 3, 0, 'SALESTAX', 'DR02', current_date - 10, current_date - 10, current_date - 10, current_date - 10, current_date - 10, '1753-01-01 11:06', 1, 4.00, 4.00, 0, '', '', '', '', '', 1, ''),
	-- Billing.GetSalesTaxInfo counts the sales tax item's sub items > 1 as its payments.
	(22, 1010, 'P0007', 3, 2, 'TAXPAY', 'DR02', current_date - 10, current_date - 10, current_date - 10, current_date - 10, current_date - 10, '1753-01-01 11:10', 1, 4.00, -4.00, 0, '', '', '', '', '', 1, ''),
	-- 1011
	(23, 1011, 'P0008', 1, 0, '99213', 'DR01', current_date - 200, current_date - 200, current_date - 200, current_date - 200, current_date - 200, '1753-01-01 14:30', 1, 100.00, 100.00, 0, 'J02.9', '', '', '', '', 1, ''),
	(24, 1011, 'P0008', 1, 1, 'PATPAY', 'DR01', current_date - 200, current_date - 200, current_date - 200, current_date - 200, current_date - 200, '1753-01-01 14:50', 1, 60.00, -60.00, 0, '', '', '', '', '', 1, ''),
	(25, 1011, 'P0008', 1, 2, 'ADJCRD', 'DR01', current_date - 150, current_date - 150, current_date - 150, current_date - 150, current_date - 150, '1753-01-01 10:00', 1, 40.00, -40.00, 0, '', '', '', '', '', 1, 'Small balance write-off'),
	-- 1012
	(26, 1012, 'P0001', 1, 0, '99212', 'DR02', current_date - 75, current_date - 75, current_date - 75, current_date - 75, current_date - 75, '1753-01-01 15:00', 1, 60.00, 60.00, 0, 'L70.0', '', '', '', '', 1, 'Cosmetic, not billed to insurance'),
	(27, 1012, 'P0001', 1, 1, 'PATPAY', 'DR02', current_date - 75, current_date - 75, current_date - 75, current_date - 75, current_date - 75, '1753-01-01 15:20', 1, 85.00, -85.00, 0, '', '', '', '', '', 1, 'Prepaid estimate 85');

-- Billed to primary (type 1) / secondary (type 2).
insert into "history header" ("billing", "chart", "type", "date printed", "amount") values
	(1001, 'P0001', 1, current_date - 44, 150.00),
	(1002, 'P0001', 1, current_date - 99, 200.00),
	(1005, 'P0003', 1, current_date - 199, 200.00),
	(1008, 'P0005', 1, current_date - 74, 180.00),
	(1009, 'P0006', 1, current_date - 199, 200.00),
	(1009, 'P0006', 2, current_date - 165, 40.00),
	(1010, 'P0007', 1, current_date - 9, 174.00);

-- Header totals from the details.
update "billing header" bh set
	"total" = d.total, "charges" = d.charges, "payments" = d.payments,
	"prim ins payment" = d.prim, "sec ins payment" = d.sec, "tert ins payment" = d.ter
from (
	select bd."billing",
		sum(bd."extended") total,
		sum(case when bd."extended" > 0 then bd."extended" else 0 end) charges,
		sum(case when bd."extended" < 0 then bd."extended" else 0 end) payments,
		sum(case when tc."type" in (2, 10) then bd."extended" else 0 end) prim,
		sum(case when tc."type" in (6, 11) then bd."extended" else 0 end) sec,
		sum(case when tc."type" in (9, 12) then bd."extended" else 0 end) ter
	from "billing detail" bd
	join "transaction code" tc on tc."code" = bd."transaction code"
	group by bd."billing"
) d
where d."billing" = bh."billing";

-- Last visit: the latest service date of a charge line.
update "patient" p set "last visit" = v.last
from (select "chart", max("service date 1") last from "billing detail" where "sub item" = 0 group by "chart") v
where v."chart" = p."chart number";

------------------------------------------------------------------------------------------
-- A/R tracking: one open assignment, task and note (billing 1009, insurance balance)
------------------------------------------------------------------------------------------

insert into "collection assignmnt" ("collection asgnmt id", "billing", "chart", "user assigned",
		"responsible party - patient", "responsible party - guarantor", "responsible party - insurance",
		"responsible is", "balance type", "date assigned", "assigned by", "amount", "date completed",
		"completed by", "end amount", "complete reason", "user reassigned", "insurance responsible") values
	(1, 1009, 'P0006', 'jdoe', '', '', 'BCBS', 16, 'I', current_date - 20, 'admin', 40.00, null, '', 0, '', '', 2);

insert into "worklist task" ("work task id", "billing", "balance type", "task code", "date assigned", "assigned by",
		"date due", "date completed", "completed by") values
	(1, 1009, 'I', 'CALLINS', current_date - 20, 'admin', current_date + 7, null, '');

insert into "collection note" ("note id", "billing", "chart", "note", "lastupdateuser", "lastupdatedate") values
	(1, 1009, 'P0006', 'Called BCBS: secondary claim received, in process.', 'jdoe', current_date - 5);
