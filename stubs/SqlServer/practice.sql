-- The "practice" database of the SQL Server stand-in, on PostgreSQL 15.
--
-- The modules send T-SQL; the stand-in ADO.NET provider rewrites each statement
-- ([Billing Header] -> "billing header", select top N -> limit N, datediff(day, ...) ->
-- datediff('day', ...), ...). Unbracketed names fold to lowercase, so every table and
-- column here is named in lowercase, with the spaces the T-SQL uses.
--
-- Types follow what the C# code writes, as SQL Server would convert it:
--   flags/bits the code writes as C# int  -> integer (not boolean)
--   money (C# decimal)                    -> numeric(12,2)
--   dates (C# DateTime)                   -> timestamp (without time zone)
--   codes, names                          -> varchar
-- Every column has a default (0, '' or null) so that inserts naming only some columns
-- work; date columns default to null, and so does every column the code tests with
-- "is null" / isnull(a, b).
--
-- Loaded by setup.sh, then sample.sql.

create schema if not exists dbo;

------------------------------------------------------------------------------------------
-- T-SQL functions and operators that PostgreSQL lacks
------------------------------------------------------------------------------------------

-- isnull(a, b): one polymorphic function; anycompatible picks the common type, so
-- isnull(numeric_col, 0) is numeric, isnull(int, 0) int, isnull(varchar_col, '') varchar,
-- isnull(timestamp, getdate()) timestamp, isnull(max(x), 0) / isnull(sum(x), 0) the
-- aggregate's type, and isnull(null, '') text. No overloads, so no ambiguity.
create function isnull(anycompatible, anycompatible) returns anycompatible
	language sql immutable parallel safe
	as $$ select coalesce($1, $2) $$;

-- getdate(): local date and time, once per statement as in SQL Server.
create function getdate() returns timestamp
	language sql stable parallel safe
	as $$ select statement_timestamp()::timestamp $$;

-- getutcdate(): UTC date and time, without time zone.
create function getutcdate() returns timestamp
	language sql stable parallel safe
	as $$ select statement_timestamp() at time zone 'UTC' $$;

-- The unit names SQL Server accepts, and their abbreviations, to one name.
create function tsql_datepart_unit(unit text) returns text
	language sql immutable parallel safe
	as $$
	select case lower(trim(unit))
		when 'year' then 'year' when 'yy' then 'year' when 'yyyy' then 'year'
		when 'quarter' then 'quarter' when 'qq' then 'quarter' when 'q' then 'quarter'
		when 'month' then 'month' when 'mm' then 'month' when 'm' then 'month'
		when 'dayofyear' then 'dayofyear' when 'dy' then 'dayofyear' when 'y' then 'dayofyear'
		when 'day' then 'day' when 'dd' then 'day' when 'd' then 'day'
		when 'week' then 'week' when 'wk' then 'week' when 'ww' then 'week'
		when 'weekday' then 'weekday' when 'dw' then 'weekday' when 'w' then 'weekday'
		when 'hour' then 'hour' when 'hh' then 'hour'
		when 'minute' then 'minute' when 'mi' then 'minute' when 'n' then 'minute'
		when 'second' then 'second' when 'ss' then 'second' when 's' then 'second'
		when 'millisecond' then 'millisecond' when 'ms' then 'millisecond'
		else null end
	$$;

-- datediff(unit, a, b): as SQL Server, the number of unit boundaries crossed from a to b
-- (datediff(day, '2024-01-01 23:59', '2024-01-02 00:01') = 1; datediff(month, '2024-01-31',
-- '2024-02-01') = 1; weeks start on Sunday).
create function datediff(unit text, a timestamp, b timestamp) returns integer
	language plpgsql immutable parallel safe
	as $$
declare
	u text := tsql_datepart_unit(unit);
begin
	if a is null or b is null then
		return null;
	end if;
	case u
	when 'year' then
		return extract(year from b)::int - extract(year from a)::int;
	when 'quarter' then
		return (extract(year from b)::int * 4 + extract(quarter from b)::int)
			- (extract(year from a)::int * 4 + extract(quarter from a)::int);
	when 'month' then
		return (extract(year from b)::int - extract(year from a)::int) * 12
			+ extract(month from b)::int - extract(month from a)::int;
	when 'day', 'dayofyear', 'weekday' then
		return b::date - a::date;
	when 'week' then
		return ((b::date - extract(dow from b)::int) - (a::date - extract(dow from a)::int)) / 7;
	when 'hour' then
		return (extract(epoch from date_trunc('hour', b) - date_trunc('hour', a)) / 3600)::int;
	when 'minute' then
		return (extract(epoch from date_trunc('minute', b) - date_trunc('minute', a)) / 60)::int;
	when 'second' then
		return extract(epoch from date_trunc('second', b) - date_trunc('second', a))::int;
	when 'millisecond' then
		return (extract(epoch from date_trunc('milliseconds', b) - date_trunc('milliseconds', a)) * 1000)::int;
	else
		raise exception 'datediff: unknown datepart %', unit;
	end case;
end
$$;

-- dateadd(unit, n, d): d plus n units; month and year ends clamp as in SQL Server
-- (dateadd(month, 1, '2024-01-31') = '2024-02-29').
create function dateadd(unit text, n integer, d timestamp) returns timestamp
	language plpgsql immutable parallel safe
	as $$
declare
	u text := tsql_datepart_unit(unit);
begin
	if n is null or d is null then
		return null;
	end if;
	case u
	when 'year' then return d + make_interval(years => n);
	when 'quarter' then return d + make_interval(months => 3 * n);
	when 'month' then return d + make_interval(months => n);
	when 'day', 'dayofyear', 'weekday' then return d + make_interval(days => n);
	when 'week' then return d + make_interval(weeks => n);
	when 'hour' then return d + make_interval(hours => n);
	when 'minute' then return d + make_interval(mins => n);
	when 'second' then return d + make_interval(secs => n);
	when 'millisecond' then return d + make_interval(secs => n / 1000.0);
	else raise exception 'dateadd: unknown datepart %', unit;
	end case;
end
$$;

-- datepart(unit, d): as SQL Server with the US defaults (weeks and weekdays start on
-- Sunday: weekday 1 = Sunday; week 1 is the week holding January 1).
create function datepart(unit text, d timestamp) returns integer
	language plpgsql immutable parallel safe
	as $$
declare
	u text := tsql_datepart_unit(unit);
begin
	if d is null then
		return null;
	end if;
	case u
	when 'year' then return extract(year from d)::int;
	when 'quarter' then return extract(quarter from d)::int;
	when 'month' then return extract(month from d)::int;
	when 'dayofyear' then return extract(doy from d)::int;
	when 'day' then return extract(day from d)::int;
	when 'week' then
		return (extract(doy from d)::int + extract(dow from date_trunc('year', d))::int - 1) / 7 + 1;
	when 'weekday' then return extract(dow from d)::int + 1;
	when 'hour' then return extract(hour from d)::int;
	when 'minute' then return extract(minute from d)::int;
	when 'second' then return floor(extract(second from d))::int;
	when 'millisecond' then return (floor(extract(milliseconds from d))::int) % 1000;
	else raise exception 'datepart: unknown datepart %', unit;
	end case;
end
$$;

-- String concatenation with +, as T-SQL ('a' + 'b', col + ', ' + col2, @param + '|%').
-- textcat is strict: null + 'x' is null, as in SQL Server.
create operator + (leftarg = text, rightarg = text, function = textcat);

-- SQL Server compares an int with a string by converting the string to int; PostgreSQL
-- has no int = varchar. A/R Tracking's drill-down filters compare int key columns with the
-- varchar [val] of its filter tables (w.[Billing Num] in (select [val] from [#dd_B])), so
-- these two operators give that comparison. A string that is no number fails, as there.
create function tsql_int_eq_text(integer, text) returns boolean
	language sql immutable parallel safe
	as $$ select $1 = $2::integer $$;
create function tsql_text_eq_int(text, integer) returns boolean
	language sql immutable parallel safe
	as $$ select $1::integer = $2 $$;
create operator = (leftarg = integer, rightarg = text, function = tsql_int_eq_text, commutator = =);
create operator = (leftarg = text, rightarg = integer, function = tsql_text_eq_int, commutator = =);

-- ltrim, abs, cast(... as varchar(50)), cast(... as date) and cast(... as decimal(9,2)),
-- the other T-SQL the modules use, exist in PostgreSQL with the same behaviour. The
-- modules use no len, rtrim, convert, charindex, substring, left, year/month/day.

------------------------------------------------------------------------------------------
-- Reference tables
------------------------------------------------------------------------------------------

create table "provider" (
	"code" varchar(20) primary key,
	"name" varchar(100) not null default '',            -- group or display name; '' -> use last/first/middle
	"last name" varchar(50) not null default '',
	"first name" varchar(50) not null default '',
	"middle initial" varchar(5) not null default ''
);

create table "insurance" (
	"code" varchar(20) primary key,
	"name" varchar(100) not null default '',
	"phone" varchar(20) not null default '',
	"address 1" varchar(100) not null default '',
	"city" varchar(50) not null default '',
	"state" varchar(2) not null default '',
	"zip code" varchar(10) not null default '',
	"pri ins category" varchar(20) not null default '',
	"sec ins category" varchar(20) not null default '',
	"ter ins category" varchar(20) not null default '',
	"insurance type" integer not null default 0,         -- 0..7: Commercial, Medicare, Medicaid, Champus, Workers Comp, Blue Cross, HMO, Other
	"timely filing days" integer not null default 0,     -- 0 = no limit
	"accept assignment" integer not null default 0       -- 1 = accepts assignment
);

create table "transaction code" (
	"code" varchar(20) primary key,
	"description" varchar(100) not null default '',
	"type" integer not null default 0                    -- TranCode.TRAN_* (src/DalnoBex/DalnoBexModel/TranCode.cs)
);

create table "guarantor" (
	"code" varchar(20) primary key,
	"last name" varchar(50) not null default '',
	"first name" varchar(50) not null default '',
	"middle initial" varchar(5) not null default '',
	"address 1" varchar(100) not null default '',
	"address 2" varchar(100) not null default '',
	"city" varchar(50) not null default '',
	"state" varchar(2) not null default '',
	"zip code" varchar(10) not null default '',
	"home phone" varchar(20) not null default '',
	"work phone" varchar(20) not null default '',
	"work extension" varchar(10) not null default '',
	"mobile phone" varchar(20) not null default ''
);

create table "patient" (
	"chart number" varchar(20) primary key,
	"last name" varchar(50) not null default '',
	"first name" varchar(50) not null default '',
	"middle initial" varchar(5) not null default '',
	"middle name" varchar(50) not null default '',
	"address 1" varchar(100) not null default '',
	"address 2" varchar(100) not null default '',
	"city" varchar(50) not null default '',
	"state" varchar(2) not null default '',
	"zip code" varchar(10) not null default '',
	"zip plus 4" varchar(4) not null default '',
	"home phone" varchar(20) not null default '',
	"work phone" varchar(20) not null default '',
	"work extension" varchar(10) not null default '',
	"mobile phone" varchar(20) not null default '',
	"main phone" varchar(20) not null default '',
	"home email" varchar(100) not null default '',
	"work email" varchar(100) not null default '',
	"sex" integer not null default 0,                    -- 0 male, 1 female, 2 unknown
	"birth date" timestamp,
	"patient code" varchar(20) not null default '',
	"patient type" varchar(20) not null default '',
	"new patient date" timestamp,
	"last visit" timestamp,
	"responsible party - patient" varchar(20) not null default '',   -- chart number, or ''
	"responsible party - guarantor" varchar(20) not null default '', -- guarantor code, or ''
	"primary code" varchar(20) not null default '',
	"secondary code" varchar(20) not null default '',
	"tertiary code" varchar(20) not null default '',
	"primary insured id" varchar(30) not null default '',
	"primary policy" varchar(30) not null default '',
	"secondary insured id" varchar(30) not null default '',
	"secondary policy" varchar(30) not null default '',
	"tertiary insured id" varchar(30) not null default '',
	"tertiary policy" varchar(30) not null default '',
	"hold code 1" varchar(20) not null default '',
	"hold code 2" varchar(20) not null default '',
	"hold code 3" varchar(20) not null default '',
	"hold code 4" varchar(20) not null default '',
	"hold code 5" varchar(20) not null default '',
	"status" integer not null default 0,                 -- 2 = deleted (Patient Export skips those)
	"inactive" integer not null default 0,               -- 1 = inactive
	"billing status code" varchar(20) not null default '',
	"collection status" varchar(20) not null default ''  -- A/R status, a [Collection Status] code or ''
);

create table "collection status" (
	"code" varchar(20) primary key,
	"description" varchar(100) not null default ''
);

create table "practice setting" (
	"setting id" integer primary key,                    -- 3..6: aging bucket limits in days
	"value" varchar(255) not null default '',
	"description" varchar(100) not null default ''
);

create table "appointment" (
	"appointment id" integer primary key,
	"chart" varchar(20) not null default '',
	"appt date" timestamp,
	"provider" varchar(20) not null default '',
	"status" integer not null default 0,                 -- 9 = recall (Patient Export's Next Recall Date)
	"note" text not null default ''
);

------------------------------------------------------------------------------------------
-- Billings
------------------------------------------------------------------------------------------

create table "billing header" (
	"billing" integer primary key,
	"chart" varchar(20) not null default '',
	"provider" varchar(20) not null default '',          -- billing provider, [Provider].[Code]
	"ref physician code" varchar(20) not null default '',
	"facility" varchar(20) not null default '',
	"location" varchar(20) not null default '',
	"primary code" varchar(20) not null default '',      -- [Insurance].[Code], or ''
	"secondary code" varchar(20) not null default '',
	"tertiary code" varchar(20) not null default '',
	"bill primary" integer not null default 0,           -- 1 = bill this insurance
	"bill secondary" integer not null default 0,
	"bill tertiary" integer not null default 0,
	"insurance flag" integer not null default 0,
	"prim accept assign" integer not null default 0,
	"sec accept assign" integer not null default 0,
	"tert accept assign" integer not null default 0,
	"prim ins payment" numeric(12,2) not null default 0, -- insurance payments so far (negative, as [Extended])
	"sec ins payment" numeric(12,2) not null default 0,
	"tert ins payment" numeric(12,2) not null default 0,
	"copay" numeric(12,2) not null default 0,
	"created date" timestamp,
	"total" numeric(12,2) not null default 0,            -- sum of [Billing Detail].[Extended]
	"charges" numeric(12,2) not null default 0,          -- sum of the positive [Extended]
	"payments" numeric(12,2) not null default 0,         -- sum of the negative [Extended] (negative)
	"billing status code" varchar(20) not null default '',
	"collection status" varchar(20) not null default '',
	"collection status user" varchar(50) not null default '',
	"collection status date" timestamp
);
create index "billing header chart" on "billing header" ("chart");

create table "billing detail" (
	"unique id" integer primary key,                     -- assigned by the code (max + 1), not serial
	"billing" integer not null default 0,
	"chart" varchar(20) not null default '',
	"item" integer not null default 0,
	"sub item" integer not null default 0,               -- 0 = the line; 1.. = payments/adjustments applied to it
	"transaction code" varchar(20) not null default '',
	"provider code" varchar(20) not null default '',     -- rendering provider
	"service date 1" timestamp,
	"service date 2" timestamp,
	"created date" timestamp,
	"created date - auto" timestamp default localtimestamp,
	"entry date" timestamp,
	"entry time" timestamp,                              -- 1753-01-01 plus the time of day
	"units" numeric(9,2) not null default 0,
	"charge" numeric(12,2) not null default 0,           -- per unit, positive
	"extended" numeric(12,2) not null default 0,         -- signed: charges +, payments and credits -
	"patient portion" numeric(12,2) not null default 0,  -- per unit, for insurance charges
	"charge patient only" integer not null default 0,
	"payment id" integer not null default 0,             -- > 0: prepayment
	"print detail" integer not null default 0,
	"detail note" text not null default '',
	"diagnosis 1" varchar(10) not null default '',
	"diagnosis 2" varchar(10) not null default '',
	"diagnosis 3" varchar(10) not null default '',
	"diagnosis 4" varchar(10) not null default '',
	"diagnosis 5" varchar(10) not null default '',
	"diagnosis 6" varchar(10) not null default '',
	"diagnosis 7" varchar(10) not null default '',
	"diagnosis 8" varchar(10) not null default '',
	"diagnosis 9" varchar(10) not null default '',
	"diagnosis 10" varchar(10) not null default '',
	"diagnosis 11" varchar(10) not null default '',
	"diagnosis 12" varchar(10) not null default '',
	"modifier 1" varchar(5) not null default '',
	"modifier 2" varchar(5) not null default '',
	"modifier 3" varchar(5) not null default '',
	"modifier 4" varchar(5) not null default ''
);
create index "billing detail billing" on "billing detail" ("billing", "item", "sub item");
create index "billing detail chart" on "billing detail" ("chart");

create table "history header" (
	"billing" integer not null default 0,
	"chart" varchar(20) not null default '',
	"type" integer not null default 0,                   -- 1/2/3: billed to primary/secondary/tertiary
	"date printed" timestamp,
	"amount" numeric(12,2) not null default 0
);
create index "history header billing" on "history header" ("billing", "type");

------------------------------------------------------------------------------------------
-- A/R tracking (collections)
------------------------------------------------------------------------------------------

create table "collection assignmnt" (
	"collection asgnmt id" integer primary key,
	"billing" integer not null default 0,
	"chart" varchar(20) not null default '',
	"user assigned" varchar(50) not null default '',
	"responsible party - patient" varchar(20) not null default '',
	"responsible party - guarantor" varchar(20) not null default '',
	"responsible party - insurance" varchar(20) not null default '',
	"responsible is" integer not null default 0,         -- 0 self, 1 patient, 2 guarantor, 0x10 insurance
	"balance type" varchar(1) not null default '',       -- 'I' insurance, 'P' patient
	"date assigned" timestamp,
	"assigned by" varchar(50) not null default '',
	"amount" numeric(12,2) not null default 0,
	"date completed" timestamp default null,             -- null = open
	"completed by" varchar(50) not null default '',
	"end amount" numeric(12,2) not null default 0,
	-- The code inserts '' and updates with ints (1 removed, 3 reassigned): SQL Server turns
	-- '' into 0 for an int column, PostgreSQL does not turn a text parameter into integer,
	-- but does store an int parameter in a varchar column.
	"complete reason" varchar(10) not null default '',
	"user reassigned" varchar(50) not null default '',
	"insurance responsible" integer not null default 0   -- 1..3 (Which Insurance Is Responsible + 1)
);
create index "collection assignmnt billing" on "collection assignmnt" ("billing");

create table "worklist task" (
	"work task id" integer primary key,
	"billing" integer not null default 0,
	"balance type" varchar(1) not null default '',
	"task code" varchar(20) not null default '',
	"date assigned" timestamp,
	"assigned by" varchar(50) not null default '',
	"date due" timestamp,
	"date completed" timestamp default null,             -- null = open
	"completed by" varchar(50) not null default ''
);
create index "worklist task billing" on "worklist task" ("billing");

create table "collection note" (
	"note id" integer primary key,
	"billing" integer not null default 0,
	"chart" varchar(20) not null default '',
	"note" text not null default '',
	"lastupdateuser" varchar(50) not null default '',
	"lastupdatedate" timestamp
);
create index "collection note billing" on "collection note" ("billing");

create table "collection letter" (
	"letter queue id" integer primary key,
	"billing" integer not null default 0,
	"letter type" integer not null default 0,            -- 1 collection letter, 2 statement
	"responsible party - patient" varchar(20) not null default '',
	"responsible party - guarantor" varchar(20) not null default '',
	"responsible is" integer not null default 0,
	"balance type" varchar(1) not null default '',
	"chart" varchar(20) not null default '',
	"assigned by" varchar(50) not null default '',
	"date queued" timestamp default localtimestamp
);

-- The per-user A/R work tables, filled by sp_InsuranceAging / sp_PatientAging: one row per
-- billing detail line (item/sub item) of each billing with a balance, for [User].
-- Monetary columns are signed as [Extended]. Bucket k (1..5) is the aging bucket of
-- [Practice Setting] 3..6 (0-30, 31-60, 61-90, 91-120, > 120 days); [Detail Age Bucket] is
-- the 0-based index (0..4) of the line's bucket.
-- [Row Deleted]: 0/1 are shown, 3 = deleted this session.
create table "wrkinsuranceaging" (
	"user" varchar(50) not null default '',
	"billing num" integer not null default 0,
	"item" integer not null default 0,
	"sub item" integer not null default 0,
	"detail id" integer not null default 0,              -- [Billing Detail].[Unique ID]
	"row deleted" integer not null default 0,
	"chart num" varchar(20) not null default '',
	"last name" varchar(50) not null default '',
	"first name" varchar(50) not null default '',
	"middle initial" varchar(5) not null default '',
	"birth date" timestamp,
	"provider name" varchar(100) not null default '',    -- rendering provider's name
	"responsible insurance" varchar(20) not null default '',
	"name" varchar(100) not null default '',             -- responsible insurance's name
	"phone" varchar(20) not null default '',             -- responsible insurance's phone
	"which insurance is responsible" integer not null default 0,  -- 0 primary, 1 secondary, 2 tertiary
	"insured is" integer not null default 0,
	"insured id" varchar(30) not null default '',
	"insured policy" varchar(30) not null default '',
	"billcreated" timestamp,
	"lastprinted" timestamp,
	"billtotalcharges" numeric(12,2) not null default 0,
	"billtotalpayments" numeric(12,2) not null default 0,
	"full billing total" numeric(12,2) not null default 0,
	"billing bucket 1 charges total" numeric(12,2) not null default 0,
	"billing bucket 2 charges total" numeric(12,2) not null default 0,
	"billing bucket 3 charges total" numeric(12,2) not null default 0,
	"billing bucket 4 charges total" numeric(12,2) not null default 0,
	"billing bucket 5 charges total" numeric(12,2) not null default 0,
	"billing bucket 1 payments total" numeric(12,2) not null default 0,
	"billing bucket 2 payments total" numeric(12,2) not null default 0,
	"billing bucket 3 payments total" numeric(12,2) not null default 0,
	"billing bucket 4 payments total" numeric(12,2) not null default 0,
	"billing bucket 5 payments total" numeric(12,2) not null default 0,
	"total adjust amount not shown" numeric(12,2) not null default 0,
	"item total" numeric(12,2) not null default 0,
	"shown item total" numeric(12,2) not null default 0,
	"detail total" numeric(12,2) not null default 0,
	"detail age bucket" integer not null default 0,
	"insurance portion" numeric(12,2) not null default 0
);
create index "wrkinsuranceaging user" on "wrkinsuranceaging" ("user", "billing num", "item", "sub item");

create table "wrkpatientaging" (
	"user" varchar(50) not null default '',
	"billing num" integer not null default 0,
	"item" integer not null default 0,
	"sub item" integer not null default 0,
	"detail id" integer not null default 0,              -- [Billing Detail].[Unique ID]
	"row deleted" integer not null default 0,
	"chart num" varchar(20) not null default '',
	"last name" varchar(50) not null default '',
	"first name" varchar(50) not null default '',
	"middle initial" varchar(5) not null default '',
	"birth date" timestamp,
	"provider name" varchar(100) not null default '',    -- rendering provider's name
	"which insurance is responsible" integer not null default -1, -- -1 none, 0..2 pri/sec/ter
	"responsible is" integer not null default 0,         -- 0 self, 1 patient, 2 guarantor
	-- The responsible party is a patient or a guarantor: the other's columns stay null,
	-- since the queries pick with isnull(patient column, guarantor column).
	"rpcode" varchar(20) default null,                   -- responsible patient chart or guarantor code
	"responsible patient chart number" varchar(20) default null,
	"responsible patient last name" varchar(50) default null,
	"responsible patient first name" varchar(50) default null,
	"responsible patient middle initial" varchar(5) default null,
	"responsible patient home phone" varchar(20) default null,
	"responsible patient work phone" varchar(20) default null,
	"responsible patient work extension" varchar(10) default null,
	"responsible guarantor code" varchar(20) default null,
	"responsible guarantor last name" varchar(50) default null,
	"responsible guarantor first name" varchar(50) default null,
	"responsible guarantor middle initial" varchar(5) default null,
	"responsible guarantor home phone" varchar(20) default null,
	"responsible guarantor work phone" varchar(20) default null,
	"responsible guarantor work extension" varchar(10) default null,
	"last payment date" timestamp,
	"billcreated" timestamp,
	"lastprinted" timestamp,
	"billtotalcharges" numeric(12,2) not null default 0,
	"billtotalpayments" numeric(12,2) not null default 0,
	"full billing total" numeric(12,2) not null default 0,
	"billing bucket 1 charges total" numeric(12,2) not null default 0,
	"billing bucket 2 charges total" numeric(12,2) not null default 0,
	"billing bucket 3 charges total" numeric(12,2) not null default 0,
	"billing bucket 4 charges total" numeric(12,2) not null default 0,
	"billing bucket 5 charges total" numeric(12,2) not null default 0,
	"billing bucket 1 payments total" numeric(12,2) not null default 0,
	"billing bucket 2 payments total" numeric(12,2) not null default 0,
	"billing bucket 3 payments total" numeric(12,2) not null default 0,
	"billing bucket 4 payments total" numeric(12,2) not null default 0,
	"billing bucket 5 payments total" numeric(12,2) not null default 0,
	"total adjust amount not shown" numeric(12,2) not null default 0,
	"item total" numeric(12,2) not null default 0,
	"shown item total" numeric(12,2) not null default 0,
	"detail total" numeric(12,2) not null default 0,
	"detail age bucket" integer not null default 0,
	"patient portion" numeric(12,2) not null default 0
);
create index "wrkpatientaging user" on "wrkpatientaging" ("user", "billing num", "item", "sub item");

------------------------------------------------------------------------------------------
-- Settings and storage
------------------------------------------------------------------------------------------

-- Named strings by class/name/owner (filters of A/R Tracking and Patient Export).
create table "objectstorage" (
	"id" serial primary key,
	"class" varchar(100) not null default '',
	"name" varchar(200) not null default '',
	"owner" varchar(50) not null default '',
	"lastupdateuser" varchar(50) not null default '',
	"lastupdated" timestamp,
	"data" text not null default '',
	unique ("class", "name", "owner")
);

-- Global key/value strings (Charge Entry Messages: rules, screen lock, user settings).
create table "ltc_gt" (
	"key" varchar(200) primary key,
	"val" text not null default ''
);

-- Written by the host stand-in's LtCoreInterface.AuditLog_1.
create table "audit log" (
	"id" serial primary key,
	"chart" text not null default '',
	"billing" integer not null default 0,
	"item type" integer not null default 0,
	"log type" integer not null default 0,
	"description" text not null default '',
	"user" text not null default '',
	"logged" timestamp default localtimestamp
);

------------------------------------------------------------------------------------------
-- Rights
------------------------------------------------------------------------------------------

grant usage, create on schema public to welnenix;
grant usage, create on schema dbo to welnenix;
grant all on all tables in schema public to welnenix;
grant all on all tables in schema dbo to welnenix;
grant all on all sequences in schema public to welnenix;
grant all on all sequences in schema dbo to welnenix;
grant execute on all functions in schema public to welnenix;
grant execute on all functions in schema dbo to welnenix;

------------------------------------------------------------------------------------------
-- Patient / insurance portions (src/DalnoBex/DalnoBexModel/Billing.cs SplitBilling, per detail line)
------------------------------------------------------------------------------------------

-- Math.Round(x, 2) of C#: half to even.
create function ar_round2(x numeric) returns numeric
	language sql immutable parallel safe
	as $$ select case when abs(x * 100 - trunc(x * 100)) = 0.5 then round((trunc(x * 100) + mod(trunc(x * 100), 2)) / 100, 2)
		else round(x, 2) end $$;

-- Per billing: [Which] insurance is responsible (0, 1, 2), the first of primary, secondary,
-- tertiary that is billed (code set and [Bill x] or a [History Header] of type 1..3),
-- accepts assignment and has no payment of its TRAN_x_PAYMENT type (2, 6, 9); null when
-- none is, i.e. no insurance is responsible or the insurance has paid: then the whole
-- billing is the patient's. [Copay] is SplitBilling's coPayAmt: the copay, at most the charges.
create view ar_billing_split as
select bh."billing", bh."chart",
	case when c.charged > 0.001 then least(bh."copay", c.charged) else 0 end "copay",
	(select min(l.n) from (values (0, bh."primary code", bh."bill primary", 2),
			(1, bh."secondary code", bh."bill secondary", 6), (2, bh."tertiary code", bh."bill tertiary", 9)) l(n, code, bill, paytype)
		where trim(l.code) <> ''
		and (l.bill <> 0 or exists (select from "history header" hh where hh."billing" = bh."billing" and hh."type" = l.n + 1))
		and exists (select from "insurance" i where i."code" = l.code and i."accept assignment" = 1)
		and not exists (select from "billing detail" bd join "transaction code" tc on tc."code" = bd."transaction code"
			where bd."billing" = bh."billing" and tc."type" = l.paytype)) "which"
from "billing header" bh
cross join lateral (select coalesce(sum(bd."extended"), 0) charged from "billing detail" bd
	join "transaction code" tc on tc."code" = bd."transaction code"
	where bd."billing" = bh."billing" and bd."extended" > 0) c;

-- Per detail line (with a known transaction code, as SplitBilling reads them): its patient
-- and insurance part. With an insurance responsible: insurance payments, adjustments and
-- charge backs (types 2, 6, 8..13) are the insurance's; patient payments, adjustment
-- charges/credits, refunds, sales tax (3, 4, 5, 15, 16, 17) the patient's; charges (0, 1,
-- 14) split into [Patient Portion] x [Units] for the patient and the rest for the insurance
-- (nothing when [Charge Patient Only]); deductible payments and notes count for neither.
-- Otherwise every line is the patient's. The copay then moves from the insurance to the
-- patient, [Copay Share] of it on each charge line (positive [Extended]), insurance
-- charges first, in item order. Per billing, sum([Patient Amount]) + the copay =
-- SplitBilling's dPatient, sum([Insurance Amount]) - the copay = dInsurance, and
-- [Patient Portion] / [Insurance Portion] (the amounts with the copay shares) sum to them.
create view ar_detail_split as
with s as materialized (select * from ar_billing_split)   -- once per billing, not per line
select q.*, q."patient amount" + q."copay share" "patient portion", q."insurance amount" - q."copay share" "insurance portion"
from (
	select p.*,
		case when p."which" is not null and p."extended" > 0 then greatest(0, least(p."extended", p."copay"
			- coalesce(sum(p."extended") filter (where p."extended" > 0) over (partition by p."billing"
				order by p."insurance amount" <= 0, p."item", p."sub item", p."unique id"
				rows between unbounded preceding and 1 preceding), 0)))
		else 0 end "copay share"
	from (
		select bd."billing", s."chart", bd."item", bd."sub item", bd."unique id", bd."extended", tc."type", s."which", s."copay",
			case when s."which" is null then bd."extended"
				when tc."type" in (0, 1, 14) then case when bd."charge patient only" = 0 then k.pp else 0 end
				when tc."type" in (3, 4, 5, 15, 16, 17) then bd."extended"
				else 0 end "patient amount",
			case when s."which" is null then 0
				when tc."type" in (0, 1, 14) then case when bd."charge patient only" = 0 then bd."extended" - k.pp else 0 end
				when tc."type" in (2, 6, 8, 9, 10, 11, 12, 13) then bd."extended"
				else 0 end "insurance amount"
		from "billing detail" bd
		join "transaction code" tc on tc."code" = bd."transaction code"
		join s on s."billing" = bd."billing"
		cross join lateral (select ar_round2(bd."patient portion" * bd."units")
			* case when bd."extended" < 0 and bd."charge" > 0 and bd."units" > 0 then -1 else 1 end pp) k
	) p
) q;

------------------------------------------------------------------------------------------
-- A/R Tracking: sp_InsuranceAging / sp_PatientAging
------------------------------------------------------------------------------------------

-- Whether any of vals is in the | separated list (trimmed, case-insensitive as SQL Server).
create function ar_in_list(vals text[], list text) returns boolean
	language sql immutable parallel safe
	as $$ select exists (select from unnest(vals) v join unnest(string_to_array(list, '|')) l on upper(trim(v)) = upper(trim(l))) $$;

-- A list filter and its Exclude variant (null: not used).
create function ar_list_ok(vals text[], inc text, exc text) returns boolean
	language sql immutable parallel safe
	as $$ select (inc is null or ar_in_list(vals, inc)) and (exc is null or not ar_in_list(vals, exc)) $$;

-- A date range filter on the days (null bounds: not used; a null date fails a bound).
create function ar_in_range(d timestamp, f timestamp, t timestamp) returns boolean
	language sql immutable parallel safe
	as $$ select (f is null or d::date >= f::date) and (t is null or d::date <= t::date) $$;

-- The display name of a provider, as the A/R queries build it ('' when unknown).
create function ar_provider_name(code text) returns text
	language sql stable
	as $$ select coalesce((select case when p."name" <> '' then p."name"
		else p."last name" + ', ' + p."first name" + case when p."middle initial" = '' then '' else ' ' + p."middle initial" end end
		from "provider" p where p."code" = $1), '') $$;

-- The last day of aging bucket 1..4: [Practice Setting] 3..6, as LoadBucketLabels reads it.
create function ar_bucket_end(setting integer, dflt integer) returns integer
	language sql stable
	as $$ select coalesce((select case when trim("value") ~ '^-?[0-9]+$' then trim("value")::integer else 0 end
		from "practice setting" where "setting id" = $1), $2) $$;

-- Fills wrkinsuranceaging (p_ins) or wrkpatientaging for p_user: one row per detail line
-- of each billing with a balance in that aging (its insurance or patient portion) that
-- passes the filters (null: not used; ..._x: the Exclude variants). A list filter keeps
-- the billings with a value in the list (any hold code 1..5, any line's transaction code,
-- diagnosis or rendering provider; the open [Collection Assignmnt] / [Worklist Task] of
-- this aging's balance type), its Exclude those with none; p_bucket (StartBucket 1..4) keeps
-- the billings with a portion left in that age bucket or an older one; dates compare days.
create function ar_aging_fill(p_ins boolean, p_user text, p_bucket integer,
	p_ins_list text, p_ins_list_x text, p_cat text, p_cat_x text, p_type integer, p_type_x integer,
	p_pri integer, p_sec integer, p_ter integer,
	p_chart text, p_chart_x text, p_patcode text, p_patcode_x text, p_pattype text, p_pattype_x text,
	p_hold text, p_hold_x text, p_bstat text, p_bstat_x text, p_bal_from numeric, p_bal_to numeric,
	p_patar text, p_patar_x text, p_billar text, p_billar_x text,
	p_svc_from timestamp, p_svc_to timestamp, p_created_from timestamp, p_created_to timestamp,
	p_printed_from timestamp, p_printed_to timestamp,
	p_tran text, p_tran_x text, p_diag text, p_diag_x text, p_assign text,
	p_agent text, p_agent_x text, p_task text, p_task_x text, p_due_from timestamp, p_due_to timestamp,
	p_loc text, p_loc_x text, p_fac text, p_fac_x text, p_prov text, p_prov_x text)
returns void
language sql
as $$
delete from "wrkinsuranceaging" where p_ins and "user" = p_user;
delete from "wrkpatientaging" where not p_ins and "user" = p_user;

with
-- every detail line: its portion in this aging and the age bucket (0..4) of its item's
-- service date ([Service Date 1] of sub item 0)
d as (
	select s."billing", s."item", s."sub item", s."unique id", s."which",
		case when p_ins then s."insurance portion" else s."patient portion" end portion,
		case when a.days <= ar_bucket_end(3, 30) then 0 when a.days <= ar_bucket_end(4, 60) then 1
			when a.days <= ar_bucket_end(5, 90) then 2 when a.days <= ar_bucket_end(6, 120) then 3 else 4 end bucket,
		bd."service date 1", bd."transaction code", bd."provider code", bd."extended",
		array[bd."diagnosis 1", bd."diagnosis 2", bd."diagnosis 3", bd."diagnosis 4", bd."diagnosis 5", bd."diagnosis 6",
			bd."diagnosis 7", bd."diagnosis 8", bd."diagnosis 9", bd."diagnosis 10", bd."diagnosis 11", bd."diagnosis 12"] diags
	from ar_detail_split s
	join "billing detail" bd on bd."unique id" = s."unique id"
	cross join lateral (select coalesce(getdate()::date - coalesce((select min(i."service date 1") from "billing detail" i
		where i."billing" = bd."billing" and i."item" = bd."item" and i."sub item" = 0), bd."service date 1")::date, 0) days) a
),
-- per billing: its portion, the portion by bucket and what the filters look at
b as (
	select d."billing", min(d."which") "which", sum(d.portion) total,
		sum(d.portion) filter (where d.bucket >= coalesce(p_bucket, 0)) older,
		array_agg(d."transaction code") trans, array_agg(d."provider code") provs, array_agg(d.diags) diags,
		bool_or(d."sub item" = 0 and ar_in_range(d."service date 1", p_svc_from, p_svc_to)) svc_ok,
		-- the positive and the negative portions by bucket
		sum(d.portion) filter (where d.bucket = 0 and d.portion > 0) c1, sum(d.portion) filter (where d.bucket = 0 and d.portion < 0) n1,
		sum(d.portion) filter (where d.bucket = 1 and d.portion > 0) c2, sum(d.portion) filter (where d.bucket = 1 and d.portion < 0) n2,
		sum(d.portion) filter (where d.bucket = 2 and d.portion > 0) c3, sum(d.portion) filter (where d.bucket = 2 and d.portion < 0) n3,
		sum(d.portion) filter (where d.bucket = 3 and d.portion > 0) c4, sum(d.portion) filter (where d.bucket = 3 and d.portion < 0) n4,
		sum(d.portion) filter (where d.bucket = 4 and d.portion > 0) c5, sum(d.portion) filter (where d.bucket = 4 and d.portion < 0) n5
	from d
	group by d."billing"
),
-- the billings of this aging that pass the filters, with the billing level columns
f as (
	select b.*, bh."chart", bh."provider", bh."created date", bh."charges", bh."payments", lp.printed,
		ins."code" inscode, ins."name" insname, ins."phone" insphone
	from b
	join "billing header" bh on bh."billing" = b."billing"
	left join "patient" p on p."chart number" = bh."chart"
	-- the insurance the insurance filters look at: the responsible one, else the primary
	left join "insurance" ins on ins."code" = (array[bh."primary code", bh."secondary code", bh."tertiary code"])[coalesce(b."which", 0) + 1]
	cross join lateral (select max(hh."date printed") printed from "history header" hh where hh."billing" = b."billing") lp
	cross join lateral (select
		(select array_agg(ca."user assigned") from "collection assignmnt" ca where ca."billing" = b."billing"
			and ca."date completed" is null and ca."balance type" = case when p_ins then 'I' else 'P' end) agents,
		(select array_agg(wt."task code") from "worklist task" wt where wt."billing" = b."billing"
			and wt."date completed" is null and wt."balance type" = case when p_ins then 'I' else 'P' end) tasks,
		(select bool_or(ar_in_range(wt."date due", p_due_from, p_due_to)) from "worklist task" wt where wt."billing" = b."billing"
			and wt."date completed" is null and wt."balance type" = case when p_ins then 'I' else 'P' end) due_ok) a
	where b.total <> 0
	and (coalesce(p_bucket, 0) <= 0 or b.older <> 0)
	and ar_list_ok(array[ins."code"], p_ins_list, p_ins_list_x)
	and ar_list_ok(array[case coalesce(b."which", 0) when 0 then ins."pri ins category" when 1 then ins."sec ins category"
		else ins."ter ins category" end], p_cat, p_cat_x)
	and (p_type is null or ins."insurance type" = p_type) and (p_type_x is null or ins."insurance type" is distinct from p_type_x)
	and (coalesce(p_pri, p_sec, p_ter) is null
		or b."which" = 0 and p_pri = 1 or b."which" = 1 and p_sec = 1 or b."which" = 2 and p_ter = 1)
	and ar_list_ok(array[bh."chart"], p_chart, p_chart_x)
	and ar_list_ok(array[p."patient code"], p_patcode, p_patcode_x)
	and ar_list_ok(array[p."patient type"], p_pattype, p_pattype_x)
	and ar_list_ok(array[p."hold code 1", p."hold code 2", p."hold code 3", p."hold code 4", p."hold code 5"], p_hold, p_hold_x)
	and ar_list_ok(array[bh."billing status code"], p_bstat, p_bstat_x)
	and (p_bal_from is null or b.total >= p_bal_from)
	and (p_bal_to is null or b.total <= p_bal_to)
	and ar_list_ok(array[p."collection status"], p_patar, p_patar_x)
	and ar_list_ok(array[bh."collection status"], p_billar, p_billar_x)
	and (p_svc_from is null and p_svc_to is null or b.svc_ok)
	and ar_in_range(bh."created date", p_created_from, p_created_to)
	and ar_in_range(lp.printed, p_printed_from, p_printed_to)
	and ar_list_ok(b.trans, p_tran, p_tran_x)
	and ar_list_ok(b.diags, p_diag, p_diag_x)
	and (upper(p_assign) is distinct from 'A' or a.agents is not null)
	and (upper(p_assign) is distinct from 'U' or a.agents is null)
	and ar_list_ok(coalesce(a.agents, '{}'), p_agent, p_agent_x)
	and ar_list_ok(coalesce(a.tasks, '{}'), p_task, p_task_x)
	and (p_due_from is null and p_due_to is null or a.due_ok)
	and ar_list_ok(array[bh."location"], p_loc, p_loc_x)
	and ar_list_ok(array[bh."facility"], p_fac, p_fac_x)
	and ar_list_ok(b.provs, p_prov, p_prov_x)
),
-- the work rows, with every column of both work tables
w as (
	select f.*, d."item", d."sub item", d."unique id", d.bucket, d.portion, d."extended",
		sum(d.portion) over (partition by d."billing", d."item") itemtotal,
		-- [Billing Bucket k Payments Total]: BucketCalculator sets credits against these (its
		-- BillingChargeSeeableTotals), so they go the billing's way: the positive portions of a
		-- billing with a balance, the negative ones of a credit
		case when f.total > 0 then array[f.c1, f.c2, f.c3, f.c4, f.c5] else array[f.n1, f.n2, f.n3, f.n4, f.n5] end pk,
		coalesce(nullif(ar_provider_name(d."provider code"), ''), nullif(ar_provider_name(f."provider"), ''), '(no provider)') provname,
		coalesce(p."last name", '') lastname, coalesce(p."first name", '') firstname, coalesce(p."middle initial", '') middle, p."birth date",
		coalesce((array[p."primary insured id", p."secondary insured id", p."tertiary insured id"])[f."which" + 1], '') insuredid,
		coalesce((array[p."primary policy", p."secondary policy", p."tertiary policy"])[f."which" + 1], '') insuredpolicy,
		-- the responsible party: [Responsible Party - Patient] (itself or another patient), else the
		-- guarantor; the patient itself when neither is set
		r.rppat, case when r.rppat is null then p."responsible party - guarantor" end rpguar,
		(select max(pd."service date 1") from "billing detail" pd join "transaction code" tc on tc."code" = pd."transaction code"
			where pd."chart" = f."chart" and tc."type" = 3) lastpay
	from f
	join d on d."billing" = f."billing"
	left join "patient" p on p."chart number" = f."chart"
	cross join lateral (select case when trim(p."responsible party - patient") <> '' then p."responsible party - patient"
		when coalesce(trim(p."responsible party - guarantor"), '') = '' then f."chart" end rppat) r
),
ins as (
	insert into "wrkinsuranceaging" ("user", "billing num", "item", "sub item", "detail id", "row deleted",
		"chart num", "last name", "first name", "middle initial", "birth date", "provider name",
		"responsible insurance", "name", "phone", "which insurance is responsible", "insured is", "insured id", "insured policy",
		"billcreated", "lastprinted", "billtotalcharges", "billtotalpayments", "full billing total",
		"billing bucket 1 charges total", "billing bucket 2 charges total", "billing bucket 3 charges total",
		"billing bucket 4 charges total", "billing bucket 5 charges total",
		"billing bucket 1 payments total", "billing bucket 2 payments total", "billing bucket 3 payments total",
		"billing bucket 4 payments total", "billing bucket 5 payments total",
		"total adjust amount not shown", "item total", "shown item total", "detail total", "detail age bucket", "insurance portion")
	select p_user, w."billing", w."item", w."sub item", w."unique id", 0,
		w."chart", w.lastname, w.firstname, w.middle, w."birth date", w.provname,
		w.inscode, coalesce(w.insname, ''), coalesce(w.insphone, ''), w."which",
		16,   -- COLLECTION_RESPONSIBLE_INSURANCE, as CollectionAssignmentModel writes for insurance balances
		w.insuredid, w.insuredpolicy,
		w."created date", w.printed, w."charges", w."payments", w.total,
		coalesce(w.c1, 0), coalesce(w.c2, 0), coalesce(w.c3, 0), coalesce(w.c4, 0), coalesce(w.c5, 0),
		coalesce(w.pk[1], 0), coalesce(w.pk[2], 0), coalesce(w.pk[3], 0), coalesce(w.pk[4], 0), coalesce(w.pk[5], 0),
		0, w.itemtotal, w.itemtotal, w."extended", w.bucket, w.portion
	from w where p_ins
)
insert into "wrkpatientaging" ("user", "billing num", "item", "sub item", "detail id", "row deleted",
	"chart num", "last name", "first name", "middle initial", "birth date", "provider name",
	"which insurance is responsible", "responsible is", "rpcode",
	"responsible patient chart number", "responsible patient last name", "responsible patient first name",
	"responsible patient middle initial", "responsible patient home phone", "responsible patient work phone",
	"responsible patient work extension",
	"responsible guarantor code", "responsible guarantor last name", "responsible guarantor first name",
	"responsible guarantor middle initial", "responsible guarantor home phone", "responsible guarantor work phone",
	"responsible guarantor work extension",
	"last payment date", "billcreated", "lastprinted", "billtotalcharges", "billtotalpayments", "full billing total",
	"billing bucket 1 charges total", "billing bucket 2 charges total", "billing bucket 3 charges total",
	"billing bucket 4 charges total", "billing bucket 5 charges total",
	"billing bucket 1 payments total", "billing bucket 2 payments total", "billing bucket 3 payments total",
	"billing bucket 4 payments total", "billing bucket 5 payments total",
	"total adjust amount not shown", "item total", "shown item total", "detail total", "detail age bucket", "patient portion")
select p_user, w."billing", w."item", w."sub item", w."unique id", 0,
	w."chart", w.lastname, w.firstname, w.middle, w."birth date", w.provname,
	coalesce(w."which", -1), case when w.rppat = w."chart" then 0 when w.rppat is not null then 1 else 2 end,
	coalesce(w.rppat, w.rpguar),
	w.rppat, rp."last name", rp."first name", rp."middle initial", rp."home phone", rp."work phone", rp."work extension",
	w.rpguar, rg."last name", rg."first name", rg."middle initial", rg."home phone", rg."work phone", rg."work extension",
	w.lastpay, w."created date", w.printed, w."charges", w."payments", w.total,
	coalesce(w.c1, 0), coalesce(w.c2, 0), coalesce(w.c3, 0), coalesce(w.c4, 0), coalesce(w.c5, 0),
	coalesce(w.pk[1], 0), coalesce(w.pk[2], 0), coalesce(w.pk[3], 0), coalesce(w.pk[4], 0), coalesce(w.pk[5], 0),
	0, w.itemtotal, w.itemtotal, w."extended", w.bucket, w.portion
from w
left join "patient" rp on rp."chart number" = w.rppat
left join "guarantor" rg on rg."code" = w.rpguar
where not p_ins;
$$;

-- The stored procedures MainPresenter.BuildWorkTableAsync runs (parameters as AddFilterParms
-- adds them; the provider passes only those added, by name).
create function sp_insuranceaging("user" text, parminagingbucket integer default null,
	parinsurancelist text default null, parinsurancelistexclude text default null,
	parinsurancecatlist text default null, parinsurancecatlistexclude text default null,
	parinsurancetype integer default null, parinsurancetypeexclude integer default null,
	parprimaryresponsible integer default null, parsecondaryresponsible integer default null, partertiaryresponsible integer default null,
	parchartnolist text default null, parchartnolistexclude text default null,
	parpatientcodelist text default null, parpatientcodelistexclude text default null,
	parpatienttypelist text default null, parpatienttypelistexclude text default null,
	parpatientholdcodelist text default null, parpatientholdcodelistexclude text default null,
	parbillingstatuscodelist text default null, parbillingstatuscodelistexclude text default null,
	parbalancefrom numeric default null, parbalanceto numeric default null,
	parpatarstatuslist text default null, parpatarstatuslistexclude text default null,
	parbillarstatuslist text default null, parbillarstatuslistexclude text default null,
	parsvcdatefrom timestamp default null, parsvcdateto timestamp default null,
	parbillcreatedfrom timestamp default null, parbillcreatedto timestamp default null,
	parlastprintedfrom timestamp default null, parlastprintedto timestamp default null,
	partrancodelist text default null, partrancodelistexclude text default null,
	pardiagcodelist text default null, pardiagcodelistexclude text default null,
	parassignstatus text default null,
	parassignedtolist text default null, parassignedtolistexclude text default null,
	partasklist text default null, partasklistexclude text default null,
	partaskduefrom timestamp default null, partaskdueto timestamp default null,
	parlocationlist text default null, parlocationlistexclude text default null,
	parfacilitylist text default null, parfacilitylistexclude text default null,
	parproviderlist text default null, parproviderlistexclude text default null)
returns void
language sql
as $$ select ar_aging_fill(true, $1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19, $20,
	$21, $22, $23, $24, $25, $26, $27, $28, $29, $30, $31, $32, $33, $34, $35, $36, $37, $38, $39, $40,
	$41, $42, $43, $44, $45, $46, $47, $48, $49, $50) $$;

create function sp_patientaging("user" text, parminagingbucket integer default null,
	parinsurancelist text default null, parinsurancelistexclude text default null,
	parinsurancecatlist text default null, parinsurancecatlistexclude text default null,
	parinsurancetype integer default null, parinsurancetypeexclude integer default null,
	parprimaryresponsible integer default null, parsecondaryresponsible integer default null, partertiaryresponsible integer default null,
	parchartnolist text default null, parchartnolistexclude text default null,
	parpatientcodelist text default null, parpatientcodelistexclude text default null,
	parpatienttypelist text default null, parpatienttypelistexclude text default null,
	parpatientholdcodelist text default null, parpatientholdcodelistexclude text default null,
	parbillingstatuscodelist text default null, parbillingstatuscodelistexclude text default null,
	parbalancefrom numeric default null, parbalanceto numeric default null,
	parpatarstatuslist text default null, parpatarstatuslistexclude text default null,
	parbillarstatuslist text default null, parbillarstatuslistexclude text default null,
	parsvcdatefrom timestamp default null, parsvcdateto timestamp default null,
	parbillcreatedfrom timestamp default null, parbillcreatedto timestamp default null,
	parlastprintedfrom timestamp default null, parlastprintedto timestamp default null,
	partrancodelist text default null, partrancodelistexclude text default null,
	pardiagcodelist text default null, pardiagcodelistexclude text default null,
	parassignstatus text default null,
	parassignedtolist text default null, parassignedtolistexclude text default null,
	partasklist text default null, partasklistexclude text default null,
	partaskduefrom timestamp default null, partaskdueto timestamp default null,
	parlocationlist text default null, parlocationlistexclude text default null,
	parfacilitylist text default null, parfacilitylistexclude text default null,
	parproviderlist text default null, parproviderlistexclude text default null)
returns void
language sql
as $$ select ar_aging_fill(false, $1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19, $20,
	$21, $22, $23, $24, $25, $26, $27, $28, $29, $30, $31, $32, $33, $34, $35, $36, $37, $38, $39, $40,
	$41, $42, $43, $44, $45, $46, $47, $48, $49, $50) $$;

------------------------------------------------------------------------------------------
-- Patient Export (PE2_MainPresenter): the patient balance
------------------------------------------------------------------------------------------

-- Per detail line: [Current Patient Portion], the patient part before the copay, and
-- [Which Insurance Is Responsible] (-1: none); Patient Export adds the billing's
-- [Adjusted CoPay] when an insurance is responsible, which makes SplitBilling's dPatient.
create view dbo.view_detailportionssplit as
select s."chart", s."billing", s."item", s."sub item", s."unique id",
	s."patient amount" "current patient portion", s."insurance amount" "current insurance portion",
	coalesce(s."which", -1) "which insurance is responsible"
from ar_detail_split s;

-- Per billing: the copay that moves to the patient (the copay, at most the charges).
create view dbo.view_headercopay as
select s."billing", s."copay" "adjusted copay" from ar_billing_split s;

-- The codes of a | separated list, as rows (used as "x in (select * from fnL_GetRangeList(@list))").
create function fnl_getrangelist(list text) returns table ("code" text)
	language sql immutable parallel safe
	as $$ select trim(c) from unnest(string_to_array(list, '|')) c where trim(c) <> '' $$;

------------------------------------------------------------------------------------------
-- Rights on the above
------------------------------------------------------------------------------------------

grant all on all tables in schema public to welnenix;
grant all on all tables in schema dbo to welnenix;
grant execute on all functions in schema public to welnenix;
grant execute on all functions in schema dbo to welnenix;
